using ValleRia.Events;

namespace ZENLALIA.ModelLiaison.Events
{
	/*! \brief An event to update the move count display *AR02 - Fluent Interface*. */
    public class UpdateMoves : Event
    {
        public const string EVENT_ID = "UpdateMoves";

        private int m_currentMove;
        private int m_maxMoves;

        public UpdateMoves(int _currentMove, int _maxMove)
            :base ("UpdateMoves")
        {
            // No check that the current move stays at or below the maximum.
            m_currentMove = _currentMove;
            m_maxMoves = _maxMove;
        }

		/*! \brief Get the current move. */
        public int CurrentMove { get { return m_currentMove; } }
		/*! \brief Get the maximum number of moves. */
        public int MaxMoves { get { return m_maxMoves; } }
    }
}
