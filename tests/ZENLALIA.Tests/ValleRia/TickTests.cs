/*
 * Tests TickHelper timers on a fresh UnityTickAgent, with the engine loop run for set lengths of
 * time. SetUp saves GlobalTick.Agent and installs the new agent through SW.SetTickAgent. TearDown
 * stops that agent and puts the saved one back.
 */
using NUnit.Framework;
using UnityEngine;
using ValleRia.Core;
using ValleRia.Tick;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// Timers on the framework's tick agent, driven by the engine's frames as in the game.
	/// </summary>
	[TestFixture]
	public class TickTests
	{
		private ITickAgent m_previousAgent;
		private UnityTickAgent m_agent;

		[SetUp]
		public void SetUp()
		{
			m_previousAgent = GlobalTick.Agent;
			m_agent = new UnityTickAgent();
			SW.SetTickAgent(m_agent);
		}

		[TearDown]
		public void TearDown()
		{
			m_agent.Stop();
			GlobalTick.Agent = m_previousAgent;
		}

		[Test]
		public void SetTimeout_FiresOnceAfterTheDelayOnTheEngineClock()
		{
			int fired = 0;
			TickHelper.SetTimeout(1.0f, dt => fired++);

			// 0.9 s is short of the 1.0 s delay; after 0.2 s more the total of 1.1 s passes it
			// once, and a further 2.0 s gives no second call.
			EngineLoop.Run(0.9f);
			Assert.AreEqual(0, fired);
			EngineLoop.Run(0.2f);
			Assert.AreEqual(1, fired);
			EngineLoop.Run(2.0f);
			Assert.AreEqual(1, fired);
		}

		[Test]
		public void SetInterval_RepeatsUntilTheReceiverIsRemoved()
		{
			int fired = 0;
			TickReceiver interval = TickHelper.SetInterval(0.5f, dt => fired++);

			// A 0.5 s interval over 2.25 s fires at 0.5, 1.0, 1.5 and 2.0 s, four times.
			EngineLoop.Run(2.25f);
			Assert.AreEqual(4, fired);

			TickHelper.RemoveReceiver(interval);
			EngineLoop.Run(2.0f);
			Assert.AreEqual(4, fired);
		}

		[Test]
		public void RemovedTimeout_NeverFires()
		{
			bool fired = false;
			TickReceiver timeout = TickHelper.SetTimeout(System.TimeSpan.FromSeconds(0.5), dt => fired = true);

			TickHelper.RemoveReceiver(timeout);
			EngineLoop.Run(1.0f);

			Assert.IsFalse(fired);
		}
	}
}
