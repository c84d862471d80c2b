/*
 * Event types for the migration flow: the end of one migration with its success flag, a typed
 * error with an optional description, and queue events for start, progress after each finished
 * migration, and completion. Each class passes its EVENT_ID constant to the Event base, and
 * listeners match on that ID. The queue events share a base that records the running queue's login
 * policy and its total migration count.
 */
using System;
using ValleRia.Events;

namespace Brimenex.Migration
{
  /// <summary>
  /// Dispatched when all migrations have been processed.
  /// </summary>
  public class MigrationEnded : Event
  {
    /// <summary>
    /// The retry decorators read this flag, and a false value is what triggers another attempt.
    /// </summary>
    public readonly bool Success;

    public MigrationEnded (bool _success)
      : base (EVENT_ID)
    {
      Success = _success;
    }

    public override string ToString ()
    {
      return string.Format("[MigrationEnded Success={0}]", Success);
    }

    public const string EVENT_ID = "MigrationEnded";
  }

  /// <summary>
  /// Dispatched when there is an error during a migration.
  /// </summary>
  public class MigrationError : Event
  {
    public enum Type
    {
      NoConnection,
      ServerError,
      UnexpectedState,
      ActionFailed,
      ActionTimeout
    }

    public readonly Type ErrorType;
    public readonly string Description;

    /// <summary>
    /// Shorthand that stores an empty description.
    /// </summary>
    public MigrationError (Type _error)
      : this(_error, string.Empty)
    {
    }

    public MigrationError (Type _error, string _description)
      : base (EVENT_ID)
    {
      ErrorType = _error;
      Description = _description;
    }

    public override string ToString ()
    {
      return string.Format("[MigrationError Type={0} Description={1}]", ErrorType, Description);
    }

    public const string EVENT_ID = "MigrationError";

  }

  /// <summary>
  /// Abstract migration state change.
  /// </summary>
  public abstract class AbstractMigrationQueueEvent : Event
  {
    public readonly MigrationLoginPolicy LoginPolicy;
    public readonly int TotalMigrations;

    public AbstractMigrationQueueEvent (string _eventID, MigrationLoginPolicy _currentLoginPolicy, int _totalMigrations)
      : base (_eventID)
    {
      LoginPolicy = _currentLoginPolicy;
      TotalMigrations = _totalMigrations;
    }
  }

  /// <summary>
  /// Dispatched when a migration queue starts and indicates how many mifrations it has.
  /// </summary>
  public class MigrationQueueStarted : AbstractMigrationQueueEvent
  {
    public MigrationQueueStarted (MigrationLoginPolicy _currentLoginPolicy, int _totalMigrations)
      : base (EVENT_ID, _currentLoginPolicy, _totalMigrations)
    {
    }

    public override string ToString ()
    {
      return string.Format ("[MigrationQueueStarted Policy={0} Migrations={1}]", LoginPolicy, TotalMigrations);
    }

    public const string EVENT_ID = "MigrationQueueStarted";
  }

  /// <summary>
  /// Dispatched when a migration finishes running.
  /// </summary>
  public class MigrationQueueProgress : AbstractMigrationQueueEvent
  {
    public readonly int FinishedMigrations;

    public MigrationQueueProgress (MigrationLoginPolicy _currentLoginPolicy, int _total,  int _finished)
      : base (EVENT_ID, _currentLoginPolicy, _total)
    {
      FinishedMigrations = _finished;
    }

    public float Progress {
      // Fraction of the queue that is done, computed on each read: 3 finished out of 4 gives 0.75.
      // With TotalMigrations at 0 the float division does not throw; it yields NaN, or infinity if
      // FinishedMigrations is positive.
      get { return (float)FinishedMigrations / (float)TotalMigrations; }
    }

    public override string ToString ()
    {
      return string.Format ("[MigrationQueueProgress Policy={0} TotalMigrations={1} FinishedMigrations={2} Progress={3}]", LoginPolicy, TotalMigrations, FinishedMigrations, Progress);
    }

    public const string EVENT_ID = "MigrationQueueProgress";
  }

  /// <summary>
  /// Dispatched when all migrations in the queue finish.
  /// </summary>
  public class MigrationQueueComplete : AbstractMigrationQueueEvent
  {
    public readonly int SuccessfulMigrations;
    public readonly bool AllSucceeded;
    public readonly bool CanSynchronize;

    public MigrationQueueComplete (MigrationLoginPolicy _currentLoginPolicy, int _totalMigrations, int _successfulMigrations, bool _canSync)
      : base (EVENT_ID, _currentLoginPolicy, _totalMigrations)
    {
      SuccessfulMigrations = _successfulMigrations;
      // Derived once at construction. For example, 5 total with 4 successful gives false, and an
      // empty queue with 0 of 0 gives true.
      AllSucceeded = TotalMigrations == SuccessfulMigrations;
      CanSynchronize = _canSync;
    }

    public override string ToString ()
    {
      return string.Format ("[MigrationQueueComplete Policy={0} Migrations={1} Successful={2}]", LoginPolicy, TotalMigrations, SuccessfulMigrations);
    }

    public const string EVENT_ID = "MigrationQueueComplete";
  }
}
