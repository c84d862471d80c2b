/*
 * Wraps a migration to re-run it after failure. The abstract decorator forwards listeners, events
 * and most status to the wrapped migration, but keeps its own Finished flag. Each concrete Run
 * attaches a MigrationEnded receiver to the wrapped migration and starts it. On failure the
 * receiver stops the event's propagation and runs the migration again, either up to a fixed count
 * or after a delay until it succeeds.
 */
using System;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Tick;

namespace ZENLALIA.Migration
{
	public abstract class AbstractMigrationDecorator : IMigration, IEventDispatcher
	{
		// Members

		private IMigration m_migration;

		// Life cycle

		public AbstractMigrationDecorator(IMigration _migration)
		{
			m_migration = _migration;
		}

		// Methods

		public abstract void Run();

		protected void ExecuteMigration()
		{
			m_migration.Run();
		}

		// Properties

		protected IMigration MigrationObj
		{
			get { return m_migration; }
		}

		#region IEventDispatcher implementation

		public void AddListener(IEventReceiver _listener, int _priority)
		{
			m_migration.AddListener(_listener, _priority);
		}

		public void AddListener(IEventReceiver _listener)
		{
			m_migration.AddListener(_listener);
		}

		public void RemoveListener (IEventReceiver _listener)
		{
			m_migration.RemoveListener(_listener);
		}

		public bool HasListener (IEventReceiver _listener)
		{
			return m_migration.HasListener(_listener);
		}

		public void DispatchEvent (Event _event)
		{
			m_migration.DispatchEvent(_event);
		}

		#endregion
		#region IMigration implementation
        
		public bool ShouldSynchronize
		{
			get { return m_migration.ShouldSynchronize;  }
		}
        
		/// <summary>
		/// This is the only status not forwarded. It stays false until a subclass's receiver
		/// decides the decorated run is over, while Success still comes from the wrapped migration.
		/// </summary>
		public bool Finished { get; protected set; }

		public bool Success
		{
			get { return m_migration.Success; }
		}

		public double Progress
		{
			get { return m_migration.Progress; }
		}

		public string Name
		{
			get { return m_migration.Name; }
		}

		public MigrationLoginPolicy LoginPolicy
		{
			get { return m_migration.LoginPolicy; }
		}
		#endregion

		// object

		public override string ToString()
		{
			return string.Format("[AbstractMigrationDecorator: DecoratedMigration={0}]", m_migration);
		}
	}

	public class RepeatFixedTimesMigration : AbstractMigrationDecorator
	{
		// Members

		private int m_maxRetries;

		private int m_currentRetries;

		// Life cycle

		public RepeatFixedTimesMigration(IMigration _migration, int _retries) : base(_migration)
		{
			m_maxRetries = _retries;
		}

		// Methods

		public override void Run()
		{
			// The counter resets on every Run, so a re-run decorator gets its full retry budget
			// again.
			m_currentRetries = 0;

			EventReceiver<MigrationEnded> receiver = null;
			receiver = new EventReceiver<MigrationEnded>(
				(_ev) => 
				{
					if(_ev.Success)
					{ 
						Finished = true;
						MigrationObj.RemoveListener(receiver);
					}
					else
					{
						// Post-increment means the check uses the old count. With m_maxRetries 2,
						// failures 1 and 2 retry (1 then 0 attempts left), and failure 3 stops
						// with count 3. That makes three runs in all.
						if(m_currentRetries++ >= m_maxRetries)
						{
							SW.Logger.Info("Max retries reached (" + m_currentRetries + "). Will stop trying to run '" + Name + "' migration.");
							Finished = true;
							MigrationObj.RemoveListener(receiver);
						}
						else
						{
							// Prevent migration from being handled as finished and instead retry
							_ev.stopPropagation();
							SW.Logger.Info("Retrying '" + Name + "' migration. " + (m_maxRetries - m_currentRetries) + " attempts left.");
							ExecuteMigration();
						}
					}
				}
			);

			// int.MaxValue is the largest priority an int allows. stopPropagation on a retry only
			// hides the failure from listeners notified after this receiver.
			MigrationObj.AddListener(receiver, int.MaxValue);

			ExecuteMigration();
		}
	}

	public class RepeatUntilSuccessMigration : AbstractMigrationDecorator
	{
		// Interfaces

		public interface IRetryPolicy
		{
			// Properties

			TimeSpan RetryAfter {get;}
		}

		// Nested class

		public class EveryN : IRetryPolicy
		{
			// Life cycle

			public EveryN(TimeSpan _after)
			{
				RetryAfter = _after;
			}

			// Properties

			public TimeSpan RetryAfter { get; protected set; }

		}

		// Members

		private IRetryPolicy m_policy;

		// Life cycle

		public RepeatUntilSuccessMigration(IMigration _migration, TimeSpan _everyN) : this(_migration, new EveryN(_everyN))
		{
		}

		public RepeatUntilSuccessMigration(IMigration _migration, IRetryPolicy _policy) : base(_migration)
		{
			m_policy = _policy;
		}

		// Methods

		public override void Run()
		{
			EventReceiver<MigrationEnded> receiver = null;
			receiver = new EventReceiver<MigrationEnded>(
				(_ev) => 
				{
					if(_ev.Success)
					{ 
						Finished = true;
						MigrationObj.RemoveListener(receiver);
					}
					else
					{
						// Prevent the migration from being handled as finished and instead retry
						_ev.stopPropagation();

						// After the retry delay, retry if the migration has failed
						TickHelper.SetTimeout(m_policy.RetryAfter, (_dt) =>
						{
							SW.Logger.Info("<color=#aaaa00><b>Should we restart the migration? "+MigrationObj+"</b></color>");
							// The check runs after the delay. A retry starts only if the wrapped
							// migration is still finished and unsuccessful at that moment;
							// otherwise nothing is re-run.
							if(MigrationObj.Finished && !MigrationObj.Success)
							{
								SW.Logger.Info("Retrying the migration");
								ExecuteMigration();
							}
						});
					}
				}
			);
            
			// The receiver stays attached across retries and is removed only on success, so each
			// later failure schedules another delayed check.
			MigrationObj.AddListener(receiver, 100);

			ExecuteMigration();
		}
	}
}
