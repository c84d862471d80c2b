/*
 * Finds a hand by name and starts its tap animation. It finishes only when the hand raises a
 * TutorialHandTapFinished event, or at once if the hand is missing.
 */
using System;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to tap a tutorial hand
	/// </summary>
	public class TutorialHandTap : AbstractAction 
	{
		private string m_handName;
		private int m_times;
		private UnityEngine.GameObject m_hand;
		private TutorialHand m_tutorialHand;

		public TutorialHandTap(string _handName, int _times = 0)
		{
			m_handName = _handName;
			m_times = _times;
		}
		
		protected override void ExecuteNow ()
		{
			m_hand = UnityEngine.GameObject.Find(m_handName);
			if(null != m_hand)
			{
				SetupReferences();
				ShowHandTap();
			}
			else
			{
				Finish();
			}
		}
		
		private void SetupReferences()
		{
			m_tutorialHand = m_hand.GetComponent<TutorialHand>();
		}
		
		private void ShowHandTap()
		{
			// The listener is registered before the animation starts, so a finish event raised
			// synchronously inside ShowAnimation is still caught.
			ValleRia.Events.EventReceiver<TutorialHandTapFinished>.ListenOnce(m_tutorialHand,
			(_event) =>
			{
				Finish();
			});

			m_tutorialHand.ShowAnimation(m_times);
		}

	}
}
