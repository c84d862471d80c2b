/*
 * Holds one perk rank offered at a level together with its unlock cost, and decides whether that
 * cost asks for anything.
 */
using Brimenex.Resources;

namespace ZENLALIA
{
	public class PerkRewardInfo
	{
		private int m_level;
		private string m_perkID;
		private int m_rank;
		private ResourceCollection m_costToUnlock;

		public PerkRewardInfo( int _level, string _perkID, int _perkRank, ResourceCollection _costToUnlock )
		{
			m_level = _level;
			m_perkID = _perkID;
			m_rank = _perkRank;
			m_costToUnlock = _costToUnlock;
		}
		
		public int Level
		{
			get { return m_level; }
		}
		
		public string PerkID
		{
			get { return m_perkID; }
		}
		
		public int Rank
		{
			get { return m_rank; }
		}
		
		public ResourceCollection CostToUnlock
		{
			get { return m_costToUnlock; }
		}

		public bool IsFreelyAvailable
		{
			get
			{
				// The perk is free when there is no cost, when the cost lists no resources, or
				// when no listed resource has a count above zero.
				if( m_costToUnlock == null )
				{
					return true;
				}
				
				var resources = m_costToUnlock.AllResources();
				if( resources.Count == 0 )
				{
					return true;
				}
				
				// For example, a cost with one entry of count 0 is free, while any entry with
				// count 5 makes the perk cost something.
				foreach( var snip in resources )
				{
					if( snip.Count > 0 )
					{
						return false;
					}
				}
				
				return true;
			}
		}
		
		public override string ToString ()
		{
			return string.Format ("[PerkRewardInfo: Level={0}, PerkID={1}, Rank={2}, CostToUnlock={3}, FreelyAvailable={4}]", Level, PerkID, Rank, CostToUnlock, IsFreelyAvailable );
		}
	}
}
