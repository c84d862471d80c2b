/*
 * Describes a migration as an event dispatcher with a name, a login policy and a Run entry point.
 * It reports status through Finished, Success, Progress and ShouldSynchronize. Separate interfaces
 * check whether a migration should activate and provide a migration instance.
 */
using ValleRia.Events;

namespace ZENLALIA.Migration
{
    /// <summary>
    /// Values start at 1, so default(MigrationLoginPolicy), which is 0, matches neither member.
    /// </summary>
    public enum MigrationLoginPolicy
    {
        ManualLogin = 1,
        PostLogin = 2
    }

    public interface IMigration : IEventDispatcher
    {
        string Name
        {
            get;
        }

        MigrationLoginPolicy LoginPolicy
        {
            get;
        }

        void Run();

        bool ShouldSynchronize
        {
            get;
        }

        bool Finished
        {
            get;
        }

        bool Success
        {
            get;
        }

        double Progress
        {
            get;
        }
    }

    public interface IMigrationActiveChecker
    {
        bool ShouldActivateMigration
        {
            get;
        }
    }

    public interface IMigrationFactory
    {
        IMigration Migration
        {
            get;
        }
    }
}
