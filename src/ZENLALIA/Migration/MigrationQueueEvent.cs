/*
 * Queue-level migration events share the login policy of the current pass and the total number of
 * migrations. Started carries only those two values. Progress adds a finished count and a ratio.
 * Complete adds the successful count, an all-succeeded flag derived from the totals, and a sync
 * flag supplied by the caller.
 */
using System;
using ValleRia.Events;

namespace ZENLALIA.Migration
{
	public abstract class AbstractMigrationQueueEvent : Event
	{
		// Members

		public readonly MigrationLoginPolicy LoginPolicy;
		public readonly int TotalMigrations;

		// Life Cycle

		public AbstractMigrationQueueEvent(string _eventID, MigrationLoginPolicy _currentLoginPolicy,
			int _totalMigrations) : base(_eventID)
		{
			LoginPolicy = _currentLoginPolicy;
			TotalMigrations = _totalMigrations;
		}
	}

	public class MigrationQueueStarted : AbstractMigrationQueueEvent
	{
		// Constants

		public const string EVENT_ID = "MigrationQueueStarted";

		// Life cycle

		public MigrationQueueStarted(MigrationLoginPolicy _currentLoginPolicy, int _totalMigrations)
			: base(EVENT_ID, _currentLoginPolicy, _totalMigrations)
		{
		}

		// object

		public override string ToString()
		{
			return string.Format("[MigrationQueueStarted Policy={0} Migrations={1}]", LoginPolicy, TotalMigrations);
		}
	}

	public class MigrationQueueProgress : AbstractMigrationQueueEvent
	{
		// Constants

		public const string EVENT_ID = "MigrationQueueProgress";

		// Members

		public readonly int FinishedMigrations;

		// Life cycle

		public MigrationQueueProgress(MigrationLoginPolicy _currentLoginPolicy, int _total, int _finished)
			: base(EVENT_ID, _currentLoginPolicy, _total)
		{
			FinishedMigrations = _finished;
		}

		public float Progress
		{
			// The ratio is a float in [0,1]. For example, 3 finished of 4 gives 0.75, and 0 of 0
			// gives NaN from float division.
			get { return FinishedMigrations / (float)TotalMigrations; }
		}

		// object

		public override string ToString()
		{
			return
				string.Format("[MigrationQueueProgress Policy={0} TotalMigrations={1} FinishedMigrations={2} Progress={3}]",
					LoginPolicy, TotalMigrations, FinishedMigrations, Progress);
		}
	}

	public class MigrationQueueComplete : AbstractMigrationQueueEvent
	{
		// Constants

		public const string EVENT_ID = "MigrationQueueComplete";

		// Members

		public readonly int SuccessfulMigrations;

		public readonly bool AllSucceeded;

		/// <summary>
		/// Passed through from the caller unchanged. Nothing here derives it.
		/// </summary>
		public readonly bool CanSynchronize;

		// Life cycle

		public MigrationQueueComplete(MigrationLoginPolicy _currentLoginPolicy,
			int _totalMigrations,
			int _successfulMigrations,
			bool _canSync)
			: base(EVENT_ID, _currentLoginPolicy, _totalMigrations)
		{
			SuccessfulMigrations = _successfulMigrations;
			// Derived rather than passed in. For example, 5 of 5 gives true and 4 of 5 gives
			// false, and an empty queue with 0 of 0 also gives true.
			AllSucceeded = (TotalMigrations == SuccessfulMigrations);
			CanSynchronize = _canSync;
		}

		// object

		public override string ToString()
		{
			return string.Format("[MigrationQueueComplete Policy={0} Migrations={1} Successful={2}]",
				LoginPolicy, TotalMigrations, SuccessfulMigrations);
		}
	}
}
