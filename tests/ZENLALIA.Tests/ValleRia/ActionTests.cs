using System.Reflection;
using NUnit.Framework;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Offers;
using ValleRia.Tick;
using ZENLALIA.Flow;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// The action rules that screens rest on when they run a flow again.
	/// </summary>
	[TestFixture]
	public class ActionTests
	{
		private class Step : AbstractAction
		{
			protected override void ExecuteNow() {}
			public void Done() { Finish(); }
		}

		[Test]
		public void ResetActions_RunWholeAgain()
		{
			// A concurrent composite waits for every child again after a reset.
			Step a = new Step();
			Step b = new Step();
			ConcurrentCompositeAction both = new ConcurrentCompositeAction(a, b);
			both.Execute();
			a.Done();
			b.Done();
			both.Reset();
			Assert.AreEqual(ActionState.NotStarted, both.State);
			both.Execute();
			a.Done();
			Assert.AreEqual(ActionState.Executing, both.State);

			// A decorator or a sequence aborted before it ran runs its action after a reset.
			int runs = 0;
			IAction[] wrappers = { new TagAction("tag", new DelegateAction(() => runs++)), new SequentialCompositeAction(new DelegateAction(() => runs++)) };
			foreach (IAction wrapper in wrappers)
			{
				wrapper.Abort();
				wrapper.Reset();
				wrapper.Execute();
			}
			Assert.AreEqual(2, runs);
		}

		private class Ticks : AbstractTickAgent
		{
			public override void Start() {}
			public override void Stop() {}
			public void Tick() { SendTick(1f); }
		}

		public class Offers : DispatchProxy
		{
			protected override object Invoke(MethodInfo _method, object[] _args) { return _method.ReturnType == typeof(bool) ? (object)true : null; }
		}

		[Test]
		public void FixedLightAction_EndsTheSequenceAndIsReset()
		{
			// A fixed light action that takes time runs for two lights, ends the sequence and is reset after.
			ITickAgent previous = GlobalTick.Agent;
			Ticks ticks = new Ticks();
			GlobalTick.Agent = ticks;
			try
			{
				Delay delay = new Delay(1f);
				ConcurrentFixedActionSequence lights = new ConcurrentFixedActionSequence(delay);
				bool over = false;
				EventReceiver<LightSequenceOver>.ListenOnce(lights, ev => over = true);
				lights.Run(new ILightSprite[2]);
				ticks.Tick();
				ticks.Tick();
				Assert.IsTrue(over);
				Assert.AreEqual(ActionState.NotStarted, delay.State);
			}
			finally
			{
				GlobalTick.Agent = previous;
			}
		}

		[Test]
		public void ActivateOffer_LetsTheFlowGoOn()
		{
			bool after = false;
			new SequencialCompositeAction(new ActivateOffer("offer", DispatchProxy.Create<IOfferMgr, Offers>()), new DelegateAction(() => after = true)).Execute();
			Assert.IsTrue(after);
		}

		[Test]
		public void SemiManualSequence_StateFollowsItsRun()
		{
			// A semi-manual sequence is complete once its only action finished, and still executing while its last one waits.
			SemiManualSequenceAction one = new SemiManualSequenceAction(() => PredicateActionResult.Finished);
			one.Execute();
			Assert.AreEqual(ActionState.Complete, one.State);
			SemiManualSequenceAction two = new SemiManualSequenceAction(() => PredicateActionResult.Finished, () => PredicateActionResult.Ongoing);
			two.Execute();
			Assert.AreEqual(ActionState.Executing, two.State);
			two.Next();
			Assert.AreEqual(ActionState.Complete, two.State);
		}
	}
}
