/*
 * Moves a number roller to a given mini game index. At normal speed the action finishes when the
 * roller broadcasts that rolling is complete. At any other speed it sets the value at once and
 * finishes straight away.
 */
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow.DailyBoost
{
	public class RollMiniGameAction : AbstractAction, IEventReceiver
	{
		private IBroadcastingNumberRoller m_numberRoller;
		private int m_miniGameIndex;

		public RollMiniGameAction(IBroadcastingNumberRoller _numberRoller, int _miniGameIndex)
		{
			m_numberRoller = _numberRoller;
			m_miniGameIndex = _miniGameIndex;
		}

		protected override void AbortCustom()
		{
			m_numberRoller.Stop();
		}

		protected override void ApplyFastForwardSpeed(bool _recursive)
		{
			if (State == ActionState.Executing)
			{
				// Switching to fast forward in the middle of a roll drops the listener and runs
				// again, and the second run sets the value immediately and finishes.
				ReExecute();
			}
		}

		private void ReExecute()
		{
			m_numberRoller.RemoveListener(this);
			ExecuteNow();
		}

		protected override void ExecuteNow()
		{
			if (ExecutionSpeed == ExecutionSpeed.Normal)
			{
				BeginRoll();
			}
			else
			{
				SetTargetValueImmediately();
			}
		}

		private void BeginRoll()
		{
			m_numberRoller.AddListener(this);
			m_numberRoller.RollTo(m_miniGameIndex);
		}

		public override bool CanAbortWhileExecuting
		{
			get { return true; }
		}

		public void notify(Event _event)
		{
			// Other event types are ignored. The listener is removed before finishing so that
			// later roller events no longer reach this action.
			if (_event.type == "NumberRollingComplete")
			{
				m_numberRoller.RemoveListener(this);
				Finish();
			}
		}

		private void SetTargetValueImmediately()
		{
			m_numberRoller.SetValueImmediately(m_miniGameIndex);
			Finish();
		}
	}
}
