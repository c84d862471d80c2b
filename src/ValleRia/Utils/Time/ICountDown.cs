/*
 * A controllable countdown: start, stop, reset and restart it, or add, remove or set the remaining
 * time, each of which returns a TimeSpan.
 */
using System;

namespace ValleRia.Utils.Time
{
	public interface ICountDown : IReadOnlyCountDown, IUpdatable
	{
		void Start();
		void Stop();
		void Reset();
		void Restart();
		TimeSpan AddTime(TimeSpan _time);
		TimeSpan RemoveTime(TimeSpan _time);
		TimeSpan SetRemainingTime(TimeSpan _time);
	}
}
