/*
 * Contract for a named migration that runs, reports progress and success, and states its login
 * policy.
 */
using ValleRia.Events;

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
