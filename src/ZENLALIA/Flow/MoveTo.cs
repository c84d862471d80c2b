using UnityEngine;
using System;
using ValleRia.Actions;
using ValleRia;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Move a named object to the supplied position.
	/// </summary>
	///
	public class MoveTo : AbstractAction
	{
		private string m_goName;
		private float m_time;
		private Vector3 m_position;
		private Interpolation.type m_easing;
		private IAction m_onMoved;

		private GameObject m_go;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='_goName'>The name of the GameObject that will be moved.</param>
		/// <param name='_time'>The time the GameObject will spend traversing from current position to target.</param>
		/// <param name='_position'>The targetted position.</param>
		/// <param name='_easing'>Optional parameter specifying the type of easing.</param>
		/// <param name='_onMoved'>An Action which is executed when the GameObject arrives.</param>
		public MoveTo(string _goName, float _time, Vector3 _position, Interpolation.type _easing = Interpolation.type.Linear, IAction _onMoved = null)
		{
			m_goName = _goName;
			m_position = _position;
			m_time = _time;
			m_easing = _easing;
			m_onMoved = _onMoved;
		}

		/// <summary>
		/// Looks the object up by name at execution time, not at construction, so the object may be
		/// created after this action is built. If no object has that name, the action finishes at
		/// once and still runs the follow-up.
		/// </summary>
		protected override void ExecuteNow()
		{
			m_go = GameObject.Find(m_goName);
			if (m_go != null)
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
			// Under fast-forward the tween runs with zero duration, so the object jumps to the
			// target position.
			Anims.Perform( new Anims.ActionEase( new Anims.MoveTo(GetDur(), m_position), m_easing), m_go);
			// Completion is timed on the full m_time even when the tween was shortened. It is
			// scheduled on the moved object, so it depends on that object staying alive.
			Anims.PerformAfterDelay(new Anims.Callback(OnMoved), m_go, m_time);
		}

		/// <summary>
		/// Finish comes before the follow-up, so the follow-up runs after this action is already
		/// marked done.
		/// </summary>
		private void OnMoved()
		{
			Finish();
			if(m_onMoved!= null)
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
			else
			{
				return 0;
			}
		}
	}
}
