/*
 * Finds a game object by name and eases it by a fixed offset over a set time. It then finishes and
 * runs an optional follow-up action. If the object is missing, it goes straight to that step.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Move game object by action
    /// </summary>
    public class MoveBy : AbstractAction
    {
		private string m_goName;
        private float m_time;
		private Vector3 m_change;
		private Interpolation.type m_easing;
		private IAction m_onMoved;

		private GameObject m_go;
        
        public MoveBy(string _goName, float _time, Vector3 _change, Interpolation.type _easing = Interpolation.type.Linear, IAction _onMoved = null)
        {
            m_goName = _goName;
			m_change = _change;
			m_time = _time;
			m_easing = _easing;
			m_onMoved = _onMoved;
        }
		
		protected override void ExecuteNow ()
		{
			m_go = GameObject.Find(m_goName);
			if(m_go != null)
			{
				Move();
			}
			else
			{
				OnMoved();
			}
		}
		
		private void Move()
		{
			// The move length follows GetDur, while completion always waits m_time. At a
			// non-normal execution speed the move is instant, but the callback is still delayed by
			// the full configured time.
			Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(GetDur(), m_change), m_easing), m_go);
			Anims.PerformAfterDelay(new Anims.Callback(OnMoved), m_go, m_time);
		}
		
		private void OnMoved()
		{
            Finish();

			if(m_onMoved != null)
			{
				m_onMoved.Execute();
			}
		}
		
		private float GetDur()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return m_time;
			}
			
			return 0;
		}
    }
}
