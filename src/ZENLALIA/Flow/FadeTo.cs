/*
 * Finds a game object by name and eases its alpha to a target value over a set time. It then
 * finishes and runs an optional follow-up action. If the object is missing, it goes straight to
 * that step.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Fade a go to desired alpha action
    /// </summary>
    public class FadeTo : AbstractAction
    {
		private string m_goName;
        private float m_time;
        private float m_alpha;
		private Interpolation.type m_easing;
		private IAction m_onFaded;

		private GameObject m_go;
        
        public FadeTo(string _goName, float _time, float _alpha, Interpolation.type _easing = Interpolation.type.Linear, IAction _onFaded = null)
        {
            m_goName = _goName;
            m_alpha = _alpha;
			m_time = _time;
			m_easing = _easing;
			m_onFaded = _onFaded;
        }
		
		protected override void ExecuteNow ()
		{
			m_go = GameObject.Find(m_goName);
			if(m_go != null)
			{
				Fade();
			}
			else
			{
				OnFaded();
			}
		}
		
		private void Fade()
		{
			// The fade length comes from GetDur, but the completion callback always waits the full
			// m_time. For example, with a time of 2 at a non-normal speed, the fade is instant but
			// completion still comes 2 seconds later.
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(GetDur(), m_alpha), m_easing), m_go);
			Anims.PerformAfterDelay(new Anims.Callback(OnFaded), m_go, m_time);
		}
		
		private void OnFaded()
		{
            // Finish runs before the follow-up action, so this action is already complete when
            // that action starts.
            Finish();

			if(m_onFaded != null)
			{
				m_onFaded.Execute();
			}
		}
		
		private float GetDur()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return m_time;
			}
			
			return 0f;
		}
    }
}
