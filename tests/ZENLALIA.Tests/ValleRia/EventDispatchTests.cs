/*
 * Tests the rules of the event dispatcher that the framework's events rely on. Listeners run from
 * highest to lowest priority, equal priorities run in the order they were added, and
 * stopPropagation ends delivery. ListenOnce receivers answer only the first event that matches,
 * optionally filtered by a predicate. A crash history curator hears an EventDispatcher subclass
 * and relays its events, and a main-thread dispatcher holds events from other threads until the
 * next tick. Tests that swap GlobalTick.Agent put the previous agent back in finally, so other
 * tests keep the original.
 */
using System.Collections.Generic;
using System.Threading;
using NUnit.Framework;
using ValleRia.Application;
using ValleRia.Crashes;
using ValleRia.Events;
using ValleRia.Tick;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// The dispatch rules every job's events rest on.
	/// </summary>
	[TestFixture]
	public class EventDispatchTests
	{
		private class Ping : Event
		{
			public Ping() : base("Ping") {}
		}

		private class Pong : Event
		{
			public Pong() : base("Pong") {}
		}

		[Test]
		public void Dispatch_ReachesListenersByPriority_UntilOneStopsPropagation()
		{
			EventDispatcher dispatcher = new EventDispatcher();
			List<string> heard = new List<string>();
			// The 0 listener is added before both 100 listeners yet runs last; "first" precedes
			// "second" because equal priorities keep the order they were added in.
			dispatcher.AddListener(new EventReceiver<Event>(ev => heard.Add("low")), 0);
			dispatcher.AddListener(new EventReceiver<Event>(ev => heard.Add("first")), 100);
			dispatcher.AddListener(new EventReceiver<Event>(ev => heard.Add("second")), 100);

			dispatcher.DispatchEvent(new Ping());
			Assert.AreEqual(new[] { "first", "second", "low" }, heard);

			heard.Clear();
			// At priority 200 the stopper runs ahead of the three earlier listeners, which stay
			// registered, and its stopPropagation leaves them unheard.
			dispatcher.AddListener(new EventReceiver<Event>(ev => { heard.Add("stopper"); ev.stopPropagation(); }), 200);
			dispatcher.DispatchEvent(new Ping());
			Assert.AreEqual(new[] { "stopper" }, heard);
		}

		[Test]
		public void ListenOnce_FiresOnlyForTheFirstMatchingEvent()
		{
			EventDispatcher dispatcher = new EventDispatcher();
			int pings = 0;
			int matching = 0;
			// Trace: the first Pong matches only the predicate receiver (matching 1), the first
			// Ping only the Ping receiver (pings 1), and neither answers the later Ping and Pong.
			EventReceiver<Ping>.ListenOnce(dispatcher, ev => pings++);
			EventReceiver<Event>.ListenOnce(dispatcher, ev => matching++, ev => ev.type == "Pong");

			dispatcher.DispatchEvent(new Pong());
			dispatcher.DispatchEvent(new Ping());
			dispatcher.DispatchEvent(new Ping());
			dispatcher.DispatchEvent(new Pong());

			Assert.AreEqual(1, pings);
			Assert.AreEqual(1, matching);
		}

		[Test]
		public void DispatcherSubclass_HearsEventsThroughItsOwnNotify()
		{
			// The crash history listens to a detector and records each unhandled exception.
			EventDispatcher detector = new CrashDetector();
			// The curator gets the detector as its ICrashDetector, an in-memory history, session 1
			// and version "1.0".
			CrashHistoryCurator curator = new CrashHistoryCurator((ICrashDetector)detector, new MemoryHistory(), new FirstSession(), new ConstVersionProvider("1.0"));
			int relayed = 0;
			curator.AddListener(new EventReceiver<UnhandledException>(ev => relayed++));

			// One dispatch on the detector must give one history entry and one event relayed by
			// the curator.
			detector.DispatchEvent(new UnhandledException("boom", "at Test()"));

			Assert.AreEqual(1, curator.History.Count);
			Assert.AreEqual(1, relayed);
		}

		[Test]
		public void MainThreadDispatcher_DeliversEventsFromOtherThreadsOnTheNextTick()
		{
			// A manual agent makes ticks happen only when the test calls Tick.
			ManualTickAgent agent = new ManualTickAgent();
			ITickAgent previous = GlobalTick.Agent;
			GlobalTick.Agent = agent;
			try
			{
				MainThreadEventDispatcher dispatcher = new MainThreadEventDispatcher();
				Thread listenerThread = null;
				dispatcher.AddListener(new EventReceiver<Ping>(ev => listenerThread = Thread.CurrentThread));

				Thread worker = new Thread(() => dispatcher.DispatchEvent(new Ping()));
				worker.Start();
				worker.Join();
				// The worker has finished its dispatch, but the listener has not run yet: the
				// event waits for a tick.
				Assert.IsNull(listenerThread);

				agent.Tick();
				// The tick, taken on the test thread, delivers the event on that thread.
				Assert.AreSame(Thread.CurrentThread, listenerThread);
			}
			finally
			{
				GlobalTick.Agent = previous;
			}
		}

		/// <summary>
		/// Joins EventDispatcher with ICrashDetector so one object can be dispatched on and handed
		/// to the curator.
		/// </summary>
		private class CrashDetector : EventDispatcher, ICrashDetector
		{
		}

		private class FirstSession : ISessionIDProvider
		{
			public int GetSessionID() { return 1; }
		}

		private class ManualTickAgent : AbstractTickAgent
		{
			public override void Start() {}
			public override void Stop() {}
			public void Tick() { SendTick(0.1f); }
		}

		/// <summary>
		/// Keeps crashes in a list; both crash queries always answer false.
		/// </summary>
		private class MemoryHistory : ICrashHistory
		{
			private List<CrashInfo> m_history = new List<CrashInfo>();
			public void AddCrash(CrashInfo _info) { m_history.Add(_info); }
			public IList<CrashInfo> History { get { return m_history; } }
			public bool DidAppCrashOnSession(int _sessionID) { return false; }
			public bool DidAppCrashOnVersion(string _version) { return false; }
			public void Clear() { m_history.Clear(); }
		}
	}
}
