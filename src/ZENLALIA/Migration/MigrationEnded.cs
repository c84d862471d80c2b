/*
 * An event carrying only whether a migration ended successfully. The retry decorators listen for
 * it and can stop its propagation to trigger a retry.
 */
using ValleRia.Events;

namespace ZENLALIA.Migration
{
	public class MigrationEnded : Event
	{
		// Constants

		public const string EVENT_ID = "MigrationEnded";

		// Members

		public readonly bool Success;

		// Life cycle

		public MigrationEnded(bool _success) : base(MigrationEnded.EVENT_ID)
		{
			this.Success = _success;
		}

		// object

		public override string ToString()
		{
			return string.Format("[MigrationEnded Success={0}]", Success);
		}
	}
}
