/*
 * Finds a hand by name and stops its tap animation, finishing immediately whether or not the hand
 * exists.
 */
using System;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to stop tap
	/// </summary>
	public class StopTutorialHandTap : AbstractAction 
	{
		private string m_handName;
		/// <summary>
		/// These references are cached in fields but are only used during the single ExecuteNow
		/// call.
		/// </summary>
		private UnityEngine.GameObject m_hand;
		private TutorialHand m_tutorialHand;
		
		public StopTutorialHandTap(string _handName)
		{
			m_handName = _handName;
		}
		
		protected override void ExecuteNow ()
		{
			m_hand = UnityEngine.GameObject.Find(m_handName);
			if(null != m_hand)
			{
				SetupReferences();
				StopAnimation();
				Finish();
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
		
		private void StopAnimation()
		{
			m_tutorialHand.StopTapAnimation();
		}

	}
}
