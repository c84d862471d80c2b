/*
 * Animates a roller toward a target number, with an optional looping roller sound, and finishes
 * when the roller reports NumberRollingComplete. At any speed other than Normal, the value is set
 * directly and the action finishes at once. If fast-forward is applied mid-roll, the pending
 * completion listener is removed and ExecuteNow runs again at the new speed. The action then ends
 * through the immediate path, which also stops the loop sound.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Games;

namespace ZENLALIA.Flow
{
	public class RollNumberAction : AbstractAction
	{	
        private const string SND_ROLLER = "SND_ROLLER";

		private AbstractNumberRoller m_roller;
		private INumericDisplay m_display;
		private double m_targetVal;
		private IEventReceiver m_eventReceiver;
        private int m_soundIndex;
        private bool m_sound;

		public RollNumberAction(AbstractNumberRoller _roller, INumericDisplay _display, double _targetVal, bool _sound = true)
		{
			m_roller = _roller;
			m_display = _display;
			m_targetVal = _targetVal;
            m_sound = _sound;
		}
		protected override void ExecuteNow()
		{
			if (ExecutionSpeed == ExecutionSpeed.Normal)
			{
				RollTo();
			}
			else
			{
				SetTargetValueImmediately();
			}
		}
		protected override void ApplyFastForwardSpeed(bool _recursive = false)
		{			
			if (State == ActionState.Executing)
			{
				ReExecute();
			}
		}
		
		private void ReExecute()
		{
			m_roller.RemoveListener(m_eventReceiver);
			m_eventReceiver = null;
			ExecuteNow();
		}
		
		private void RollTo()
		{
			// The listener is registered before RollTo, so a completion raised during that call is
			// not missed.
			m_eventReceiver = EventReceiver<NumberRollingComplete>.ListenOnce(m_roller, delegate(NumberRollingComplete ev) 
			{
                SoundManager.instance.StopSoundLoop(ref m_soundIndex);
				Finish();
			} );
			m_roller.RollTo(m_targetVal);
            if (m_sound)
            {
                m_soundIndex = SoundManager.instance.PlaySoundLoop(SND_ROLLER);
            }
		}
		
		private void SetTargetValueImmediately()
		{
            SoundManager.instance.StopSoundLoop(ref m_soundIndex);
			m_roller.SetValueImmediately(m_targetVal);
			Finish();
		}
	}
}
