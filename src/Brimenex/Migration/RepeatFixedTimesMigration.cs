using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;

namespace Brimenex.Migration
{
  /// <summary>
  /// A migration decorator that repeats an underlying migration a fixed number of times.
  /// </summary>
  /// <remarks>
  /// If the underlying migration fails, it is repeated until the fixed amount of times is reached.
  /// </remarks>
  public class RepeatFixedTimesMigration : AbstractMigrationDecorator
  {
    /// <summary>
    /// With _retries = 2 the migration runs at most three times: the first attempt plus two
    /// retries.
    /// </summary>
    int m_maxRetries;
    int m_currentRetries;

    public RepeatFixedTimesMigration (IMigration _migration, int _retries)
      : base (_migration)
    {
      m_maxRetries = _retries;
    }

    public override void Run ()
    {
      // The counter resets on each Run, so a decorator that is reused starts with a full retry
      // budget.
      m_currentRetries = 0;

      IEventDispatcher ed = (IEventDispatcher) MigrationObj;

      EventReceiver<MigrationEnded> receiver = null;

      receiver = new EventReceiver<MigrationEnded> (
        delegate (MigrationEnded _ev) 
        {
          if (_ev.Success)
          {
            Finished = true;
            ed.RemoveListener (receiver);
          } 
          else 
          {
            m_currentRetries++;
            // The final failure is not stopped here, so listeners further down receive it as the
            // real outcome.
            if (m_currentRetries > m_maxRetries)
            {
              SW.Logger.Info ("Max retries reached (" + m_currentRetries + "). Will stop trying to run '" + Name + "' migration.");
              Finished = true;
              ed.RemoveListener (receiver);
            } else
            {
              // Hides a failure that will be retried, so the queue does not treat the migration as
              // ended.
              _ev.stopPropagation ();
              SW.Logger.Info ("Retrying '" + Name + "' migration. " + (m_maxRetries - m_currentRetries) + " attempts left.");
              ExecuteMigration ();
            }
          }
        }
      );

      // The maximum priority makes this receiver see MigrationEnded before other listeners, so it
      // can stop propagation of failures that will be retried.
      ed.AddListener (receiver, int.MaxValue);

      ExecuteMigration ();
    }
  }
}
