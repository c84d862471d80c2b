/*
 * Finds a hand object by name and places it either at a fixed position or over a named UI element
 * with offsets. It then fades the hand in from zero alpha and finishes after the hand's enter
 * time. If no hand is found, it finishes at once.
 */
using System;
using UnityEngine;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to show a hand game object. The hand is shown over the position it is left.
	/// </summary>
	public class ShowTutorialHand : AbstractAction
	{
		private Vector3 m_position;
		private string m_overElementID;
		private UIWidget m_overWidget;
		private string m_handName;
		
		private GameObject m_hand;
		private UIPanel m_handPanel;
		private TutorialHand m_tutorialHand;
		private float m_xOffset;
		private float m_yOffset;
		private bool m_ignoreWidgetChildren;
		private float m_dur;

		/// <summary>
		/// This constructor leaves the element ID null, which makes ExecuteNow use PositionAt. It
		/// also leaves m_dur at 0 rather than the -1 default of the other constructor, so FadeIn
		/// receives 0.
		/// </summary>
		public ShowTutorialHand(string _handName, Vector3 _position, bool _ignoreWidgetChildren = false)
		{
			m_handName = _handName;
			m_position = _position;
			m_ignoreWidgetChildren = _ignoreWidgetChildren;
		}
		
		public ShowTutorialHand(string _handName, string _overElementID, float _xOffset = 0, float _yOffset = 0, bool _ignoreWidgetChildren = false, float _dur = -1)
		{
			m_handName = _handName;
			m_overElementID = _overElementID;
			m_xOffset = _xOffset;
			m_yOffset = _yOffset;
			m_ignoreWidgetChildren = _ignoreWidgetChildren;
			m_dur = _dur;
		}
		
		protected override void ExecuteNow ()
		{
			m_hand = GameObject.Find(m_handName);
			
			if(m_hand != null)
			{
				m_tutorialHand = m_hand.GetComponent<TutorialHand>();
				m_hand.name = m_handName;
				
				if(String.IsNullOrEmpty(m_overElementID))
				{
					m_tutorialHand.PositionAt(m_position);
				}
				else
				{
					m_tutorialHand.PositionOver(m_overElementID, m_xOffset, m_yOffset, m_ignoreWidgetChildren);
				}
				
				// Alpha is set to zero first, so the fade always starts from invisible even if the
				// hand was left showing.
				m_tutorialHand.Alpha = 0f;
				m_tutorialHand.FadeIn(m_dur);
				
				TickHelper.SetTimeout(TimeSpan.FromSeconds(m_tutorialHand.EnterTime),
				(_dt) =>
		        {
					OnHandShown(_dt);
		        });
			}
			else
			{
				Finish();
			}
		}
		
		private void OnHandShown(float _dt)
		{
			Finish();
		}
		
	}
}
