/*
 * Contract reporting through one boolean whether migration should be activated.
 */
namespace Brimenex.Migration
{
	public interface IMigrationActiveChecker
	{
		bool ShouldActivateMigration { get; }
	}
}
