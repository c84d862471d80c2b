/*
 * Cache state held as a dictionary of named boolean flags; reading a flag that was never set
 * returns false instead of throwing.
 */
using System.Collections.Generic;


namespace  ValleRia.Cache
{
	public class MapState : ICacheState
	{
		private Dictionary<string, bool> m_stateContainer;

		public MapState()
		{
			m_stateContainer = new Dictionary<string, bool>();
		}

		public bool this[string _key]
		{
			get
			{
				try
				{
					return m_stateContainer[_key];
				}
				catch (KeyNotFoundException)
				{
					return false;
				}
			}

			set
			{
				m_stateContainer[_key] = value;
			}
		}
	}

}
