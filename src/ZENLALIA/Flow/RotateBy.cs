using UnityEngine;
using ValleRia.Actions;
using ValleRia;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Rotate the specified gameObject.
	/// </summary>
	public class RotateBy : AbstractAction
	{
		private float m_angle;
		private float m_time;
		private GameObject m_gameObj;
		
		private ValleRia.Tick.TickReceiver m_tickReceiver;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='_angle'>The angle of rotation.</param>
		/// <param name='_time'>The amount of time the rotation will take.</param>
		/// <param name='_gameObj'>The GameObject that will be rotated.</param>
		public RotateBy(float _angle, float _time, GameObject _gameObj)
		{
			m_angle = _angle;
			m_time = _time;
			
			m_gameObj = _gameObj;
		}
		
		/// <summary>
		/// Completion is driven by a timeout of m_time, not by the animation itself, and ignores
		/// execution speed.
		/// </summary>
		protected override void ExecuteNow()
		{
			Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(m_time, m_angle), Interpolation.type.QuadIn), m_gameObj);
			// The receiver is kept so it can be removed from the tick agent when the timeout
			// fires.
			m_tickReceiver = ValleRia.Tick.TickHelper.SetTimeout(m_time, OnRotationFinished);
		}
		
		private void OnRotationFinished(float _time)
		{
			ValleRia.Core.SW.TickAgent.RemoveListener(m_tickReceiver);
			Finish();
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
