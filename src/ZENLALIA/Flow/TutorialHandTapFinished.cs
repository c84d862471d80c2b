/*
 * An event that TutorialHand sends when its tap loop finishes, or at once when the loop is
 * endless. It carries the hand that sent it.
 */
using ValleRia.Events;

namespace ZENLALIA.Flow
{
	public class TutorialHandTapFinished : Event
	{
		public const string EVENT_ID = "TutorialHandTapFinished";

		private TutorialHand m_tutorialHand;

		public TutorialHandTapFinished(TutorialHand _tutorialHand) : base(EVENT_ID)
		{
			m_tutorialHand = _tutorialHand;
		}

		public TutorialHand TutorialHand
		{
			get { return m_tutorialHand; }
		}
	}
}
