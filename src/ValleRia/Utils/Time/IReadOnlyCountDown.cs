/*
 * Read-only countdown state: starting time, elapsed time, time to zero and a running flag.
 */
using System;

namespace ValleRia.Utils.Time
{
	public interface IReadOnlyCountDown : IUpdatable
	{
		TimeSpan StartingTime { get; }
		TimeSpan ElapsedTime { get; }
		TimeSpan TimeToZero { get; }
		bool IsRunning { get; }
	}
}
