/*
 * Reports a correct answer by the row and column of a grid cell, under the "GridCorrectAnswer"
 * identifier.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class GridCorrectAnswer : Event
    {
        public const string EVENT_ID = "GridCorrectAnswer";

        private int m_row;
        private int m_column;

        /// <summary>
        /// Both values are stored as given. Nothing here checks that they are non-negative or
        /// inside the grid.
        /// </summary>
        public GridCorrectAnswer(int _row, int _column)
            : base ("GridCorrectAnswer")
        {
            m_row = _row;
            m_column = _column;
        }

        public int Row { get { return m_row; } }
        public int Column { get { return m_column; } }
    }
}
