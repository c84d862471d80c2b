/*
 * Event of type "GameOverPolicy" raised by game-over policies. Its enum says whether moves ran
 * out, the countdown hit zero or a milestone, or an insane answer failed.
 */
using System;
using ValleRia.Events;

namespace ZENLALIA
{
	public class GameOverPolicyEvent : Event
	{
		public const string EVENT_ID = "GameOverPolicy";

		public enum Type
		{
			MovesOver,
			CountdownReachedZero,
			CountdownMilestoneReached,
            InsaneWrongAnswer
		}

		private Type m_id;

		public GameOverPolicyEvent (Type _id) : base(EVENT_ID) 
		{
			m_id = _id;
		}
		
		public Type EventID
		{
			get { return m_id; }
		}
		
	}
}
