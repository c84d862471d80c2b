using System;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Core;

namespace Brimenex.Migration
{
  /// <summary>
  /// A migration decorator that repeats an underlying migration until a certain condition has been met.
  /// </summary>
  public class RepeatUntilSuccessMigration : AbstractMigrationDecorator
  {
    /// <summary>
    /// Policy to decide when a failed migration should be retried.
    /// </summary>
    public interface IRetryPolicy
    {
      /// <summary>
      /// Delay between a failure and the next attempt.
      /// </summary>
      TimeSpan RetryAfter { get; }
    }

    /// <summary>
    /// A policy that retries a migration every N seconds.
    /// </summary>
    public class EveryN : IRetryPolicy
    {
      public EveryN (TimeSpan _after)
      {
        RetryAfter = _after;
      }

      public TimeSpan RetryAfter { get; protected set; }
    }

    IRetryPolicy m_policy;

    public RepeatUntilSuccessMigration (IMigration _migration, TimeSpan _everyN)
      : this (_migration, new EveryN (_everyN))
    {
    }

    public RepeatUntilSuccessMigration (IMigration _migration, IRetryPolicy _policy)
      : base (_migration)
    {
      m_policy = _policy;
    }

    /// <summary>
    /// There is no cap on attempts; a migration that keeps failing is retried forever at the policy
    /// interval.
    /// </summary>
    public override void Run ()
    {
      EventReceiver<MigrationEnded> receiver = null;

      receiver = new EventReceiver<MigrationEnded> (
        delegate (MigrationEnded _ev) 
        {
          if (_ev.Success)
          {
            Finished = true;
            // We do not need to listen for events now, so the receiver must be unregistered.
            MigrationObj.RemoveListener (receiver);
          } else
          {
            //We need to prevent the migration queue from handling the event.
            _ev.stopPropagation ();
                        
            TickHelper.SetTimeout (m_policy.RetryAfter, delegate(float _dt)
                                   {
              SW.Logger.Info ("<color=#aaaa00><b>Should we restart the migration? " + MigrationObj + "</b></color>");
              // The check runs again after the delay, so a migration that has since succeeded or
              // is still running is not started twice.
              if (MigrationObj.Finished && (! MigrationObj.Success))
              {
                SW.Logger.Info ("Retrying the migration");
                ExecuteMigration ();
              }
            });
          }
        }
      );
            
      // The priority of 100 must be higher than the queue's listener for stopPropagation to hide
      // failures from it.
      MigrationObj.AddListener (receiver, 100);
            
      ExecuteMigration ();
    }
  }
}
