/*
 * Returns an IList of migrations for a given MigrationLoginPolicy.
 */
using System.Collections.Generic;
namespace ZENLALIA.Migration
{
    public interface IMigrationListProvider
    {
        
        IList<IMigration> GetActiveMigrationsByPolicy(MigrationLoginPolicy _policy);
    }
}
