/*
 * Contract returning the active migrations that match a login policy.
 */
using System.Collections.Generic;

namespace Brimenex.Migration
{
	public interface IMigrationListProvider
	{
		IList<IMigration> GetActiveMigrationsByPolicy(MigrationLoginPolicy _policy);
	}
}
