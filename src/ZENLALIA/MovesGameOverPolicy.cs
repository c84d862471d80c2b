/*
 * Ends a game once a set number of levels have been won or lost. Each LevelWon or LevelLost counts
 * one move, publishes UpdateMoves, and raises a MovesOver policy event when the count reaches the
 * limit. During an insane round, wins earn extra moves up to a cap, and an AddMovesRequest raises
 * the base limit. StartGame and Restart reset the counters.
 */
using System;
using ValleRia.Utils.Time;
using ValleRia.Events;
using ZENLALIA.ModelLiaison.Events;
using ZENLALIA.Events;

namespace ZENLALIA
{
    public class MovesGameOverPolicy : EventDispatcher, IGameOverPolicy
    {
        private int m_maxMoves;
        private int m_baseMaxMoves;
        private int m_maxInsaneMoves;

        /// <summary>
        /// Extra moves earned by insane-round wins. The count is capped at m_maxInsaneMoves and
        /// added to the limit in MaxMoves.
        /// </summary>
        private int m_extraAllowedMoves;
        private bool m_insaneMode = false;
        private int m_playedMoves;

        public MovesGameOverPolicy(int _maxLevel, int _maxInsaneMoves)
        {
            // The first argument becomes the base move limit, which every reset restores.
            m_baseMaxMoves = _maxLevel;
            m_maxMoves = _maxLevel;
            m_maxInsaneMoves = _maxInsaneMoves;
            Reset();
        }

        private void Reset()
        {
            m_playedMoves = 0;
            m_maxMoves = m_baseMaxMoves;
            m_insaneMode = false;
            m_extraAllowedMoves = 0;
        }

        public void Destroy()
        {
        }

        public bool HandleRequest(IPolicyRelatedRequest _request)
        {
            if (_request is AddMovesRequest)
            {
                m_maxMoves += (_request as AddMovesRequest).ExrtaMoves;
                DispatchCurrentMoves();
                return true;
            }
            return false;
        }

        public void HandleModelEvent(ModelEvent _event)
        {
            if (_event.EventID == ModelEvent.Type.EnableInsaneRound)
            {
                m_insaneMode = true;
            }
            else if (_event.EventID == ModelEvent.Type.LevelWon)
            {
                // The bonus is added before the move is counted, so a win on what would be the
                // last move can extend the game. Example: limit 10, 9 played, insane round with no
                // bonus yet: the bonus becomes 1 and played becomes 10, so the limit is 11 and the
                // game goes on.
                if (m_insaneMode && m_extraAllowedMoves < m_maxInsaneMoves)
                {
                    m_extraAllowedMoves++;
                }
                AdvanceMovesAndDecideGameOver();
            }
            else if (_event.EventID == ModelEvent.Type.LevelLost)
            {
                AdvanceMovesAndDecideGameOver();
            }
            else if (_event.EventID == ModelEvent.Type.StartGame)
            {
                Reset();
                DispatchCurrentMoves();
            }
            else if (_event.EventID == ModelEvent.Type.Restart)
            {
                Reset();
            }
        }

        private void AdvanceMovesAndDecideGameOver()
        {
            m_playedMoves++;
            DispatchCurrentMoves();
            DecideGameOver();
        }

        private void DecideGameOver()
        {
            // Fires only when the count equals the limit exactly.
            if (m_playedMoves == MaxMoves)
            {
                DispatchEvent(new GameOverPolicyEvent(GameOverPolicyEvent.Type.MovesOver));
            }
        }

        private void DispatchCurrentMoves()
        {
            // The shown maximum adds the whole insane allowance at once, while the game-over limit
            // grows one win at a time. With 10 base moves and 3 insane moves, the display shows 13
            // as soon as the round starts.
            int localMax = m_maxMoves;
            if (m_insaneMode)
            {
                localMax += m_maxInsaneMoves;
            }
            DispatchEvent(new UpdateMoves(m_playedMoves, localMax));
        }

        private int MaxMoves
        {
            get
            {
                return m_maxMoves + m_extraAllowedMoves;
            }
        }

        public void notify(Event _event)
        {
        }

        public override string ToString()
        {
            return string.Format("[MovesGameOverPolicy: Base={0}", base.ToString());
        }

    }
}
