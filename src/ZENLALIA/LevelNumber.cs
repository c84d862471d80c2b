/*
 * Immutable event of type "LevelNumber" carrying the current level and the maximum level.
 */
using ValleRia.Events;

namespace ZENLALIA
{
	public class LevelNumber : Event
	{
		/// <summary>
		/// Type string that listeners compare against to recognise this event.
		/// </summary>
		public const string EVENT_ID = "LevelNumber";
		
		private int m_currentLevel;
		private int m_maxLevel;
		
		public LevelNumber(int _currentLevel, int _maxLevel) : base(EVENT_ID)
		{
			m_currentLevel = _currentLevel;
			m_maxLevel = _maxLevel;
		}
		
		public int CurrentLevel
		{
			get { return m_currentLevel; }
		}
		
		public int MaxLevel
		{
			get { return m_maxLevel; }
		}
	}
}
