/*
 * Mutable record of a player's level, XP and overall index, serialized as a dictionary.
 */
using ValleRia.Utils.Date;
using ValleRia.Serialization;
using System.Collections.Generic;

namespace ZENLALIA.History
{
	//*Trida uchovava v datech herni historii charakterizujici postup hrace  ve vsech kategoriich	
	public sealed class GlobalHistoryEntry : ISerializable
	{
		private int m_level;
		private int m_xp;
		private int m_overallIndex;

		public GlobalHistoryEntry(int _level, int _xp, int _overallIndex)
		{
			// No range checks are made; any int is stored as given.
			m_level = _level;
			m_xp = _xp;
			m_overallIndex = _overallIndex;

		}

        public SerializationData GetSerializationData()
        {
            // The keys "level", "xp" and "overall_index" form the serialized format, so renaming
            // one changes what is written.
            return new SerializationData(new Dictionary<string, object>() { { "level", m_level }, { "xp", m_xp }, { "overall_index", m_overallIndex } });
        }

		public int Level
		{
			get { return m_level; }
			set { m_level = value; }
		}

		public int XP
		{
			get { return m_xp; }
			set { m_xp = value; }
		}

		public int OverallIndex
		{
			get { return m_overallIndex; }
			set { m_overallIndex = value; }
		}
	}
}
