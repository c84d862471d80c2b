/*
 * Wraps another game-over policy and, during an insane round, turns a LevelLost model event into
 * an immediate InsaneWrongAnswer policy event.
 */
using System;
using ValleRia.Events;
using ZENLALIA.Events;

namespace ZENLALIA
{
    public class InsaneWrongAnswerGameOverDecorator : EventDispatcher, IGameOverPolicy
    {
        private IGameOverPolicy m_policy;
        private IImmutableGameStats m_stats;

        public InsaneWrongAnswerGameOverDecorator(IImmutableGameStats _stats, IGameOverPolicy _policy)
        {
            m_stats = _stats;
            m_policy = _policy;
            m_policy.AddListener(this);
        }

        public void Destroy()
        {
            m_policy.RemoveListener(this);
            m_policy.Destroy();
        }

        public bool HandleRequest(IPolicyRelatedRequest _request)
        {
            return m_policy.HandleRequest(_request);
        }

        public void HandleModelEvent(ModelEvent _event)
        {
            // In an insane round, a LevelLost stops propagation and never reaches the wrapped
            // policy, so that policy does not count it as a move. Every other event is passed on
            // to the wrapped policy.
            if (m_stats.InsaneRound && _event.EventID == ModelEvent.Type.LevelLost)
            {
                DispatchEvent(new GameOverPolicyEvent(GameOverPolicyEvent.Type.InsaneWrongAnswer));
                _event.stopPropagation();
            }
            else
            {
                m_policy.HandleModelEvent(_event);
            }
        }

		public void notify (Event _event)
		{
			// Rebroadcasts every event from the wrapped policy unchanged.
			DispatchEvent(_event);
		}
    }
}
