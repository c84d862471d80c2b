/*
 * Finds a hand object by name, starts fading it out and stops its tap animation. It then waits the
 * hand's own leave time before optionally destroying it and finishing. If no hand is found, it
 * finishes at once.
 */
using System;
using UnityEngine;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to hide/destroy a hand game object
	/// </summary>
	public class HideTutorialHand : AbstractAction
	{
		private Vector3 m_position;
		private string m_handName;
		private float m_hideDur;
		private bool m_destroy;
		
		private GameObject m_hand;
		private UIPanel m_handPanel;
		private TutorialHand m_tutorialHand;
		
		/// <summary>
		/// The default duration of -1 is passed unchanged to the hand's FadeOut, and destroying the
		/// object afterwards is the default.
		/// </summary>
		public HideTutorialHand(string _handName, float _dur = -1, bool _destroy = true)
		{
			m_handName = _handName;
			m_hideDur = _dur;
			m_destroy = _destroy;
		}
		
		protected override void ExecuteNow ()
		{
			m_hand = GameObject.Find(m_handName);
			
			if(m_hand != null)
			{
				m_tutorialHand = m_hand.GetComponent<TutorialHand>();
				m_tutorialHand.FadeOut(m_hideDur);
				m_tutorialHand.StopTapAnimation();
				
				// A leave time of zero or less skips the timer, so the hand is destroyed and the
				// action finishes within this same call.
				if(m_tutorialHand.LeaveTime > 0f)
				{
					TickHelper.SetTimeout(TimeSpan.FromSeconds(m_tutorialHand.LeaveTime),
					(_dt) =>
			        {
						OnHandHidden(_dt);
			        });
				}
				else
				{
					OnHandHidden(0f);
				}
			}
			else
			{
				Finish();
			}
		}
		
		private void OnHandHidden(float _dt)
		{
            if(m_destroy)
            {
				UnityEngine.Object.Destroy(m_hand);
            }
			Finish();
		}
		
	}
}
