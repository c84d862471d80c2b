using System;
using System.Threading;

using ValleRia.Core;

namespace ValleRia.Tick
{
	/// <summary>
	/// Timers on the app's tick agent (SW.TickAgent): callbacks after a delay or every interval,
	/// counted with the ticks' elapsed time. Each returns the receiver that RemoveReceiver stops.
	/// </summary>
	public static class TickHelper
	{
		/// <summary>
		/// Calls _callback once, on the first tick at which _delaySec seconds have passed, with the
		/// seconds elapsed since it was set.
		/// </summary>
		public static TickReceiver SetTimeout(float _delaySec, Action<float> _callback)
		{
			float elapsed = 0.0f;
			TickReceiver receiver = null;
			receiver = new TickReceiver(delegate(float _dt) {
				elapsed += _dt;
				if(elapsed >= _delaySec)
				{
					RemoveReceiver(receiver);
					_callback.Invoke(elapsed);
				}
			});
			SW.TickAgent.AddListener(receiver);
			return receiver;
		}

		public static TickReceiver SetTimeout(TimeSpan _delay, Action<float> _callback)
		{
			return SetTimeout((float)_delay.TotalSeconds, _callback);
		}

		/// <summary>
		/// Calls _callback every _intervalSec seconds, with the seconds elapsed since the last call,
		/// until the receiver is removed.
		/// </summary>
		public static TickReceiver SetInterval(float _intervalSec, Action<float> _callback)
		{
			float elapsed = 0.0f;
			TickReceiver receiver = new TickReceiver(delegate(float _dt) {
				elapsed += _dt;
				if(elapsed >= _intervalSec)
				{
					float sinceLast = elapsed;
					elapsed = 0.0f;
					_callback.Invoke(sinceLast);
				}
			});
			SW.TickAgent.AddListener(receiver);
			return receiver;
		}

		public static TickReceiver SetInterval(TimeSpan _interval, Action<float> _callback)
		{
			return SetInterval((float)_interval.TotalSeconds, _callback);
		}

		public static void RemoveReceiver(TickReceiver _receiver)
		{
			SW.TickAgent.RemoveListener(_receiver);
		}

		/// <summary>
		/// Blocks the calling thread until the tick agent has sent _ticks more ticks; to be called
		/// from a thread other than the one that ticks.
		/// </summary>
		public static void WaitTicks(int _ticks)
		{
			object condVar = new object();
			int count = 0;
			TickReceiver receiver = new TickReceiver(delegate(float _dt) {
				lock(condVar)
				{
					++count;
					Monitor.Pulse(condVar);
				}
			});

			lock(condVar)
			{
				SW.TickAgent.AddListener(receiver);
				while(count < _ticks)
				{
					Monitor.Wait(condVar);
				}
			}
			RemoveReceiver(receiver);
		}
	}
}
