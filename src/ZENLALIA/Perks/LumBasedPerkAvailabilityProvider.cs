/*
 * Answers which perk rank becomes available at a given player level. It scans every resource with
 * the perk trait and compares each rank's unlock level with the requested level. The current level
 * comes from the Level_N resources the user owns, and the level cap comes from the progress stats
 * service. Every per-level query goes through GetPerkAtLevel, so each query rescans all perk
 * resources.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ValleRia.Application;

using Brimenex.Core;
using Brimenex.Resources;

using Brimenex.Content.Core;

namespace ZENLALIA.Perks
{
	public class LumBasedPerkAvailabilityProvider : IPerkAvailabilityProvider
	{
		public LumBasedPerkAvailabilityProvider()
		{
		}

		#region IPerkAvailabilityProvider Interface
		public PerkRewardInfo GetPerkAtLevel( int _level )
		{
			var perkList = new List<PerkRewardInfo>();
			foreach( var res in AllPerkResources )
			{
				var resInfo = PerkUtils.ParseNameAndRank( res.Name );
				string perkID = resInfo.First;
				int perkRank = resInfo.Second;
				
				IPerkInfo perk = PerkInfoProvider.GetItem( perkID );
				int availabilityLevel = GetPerkAvailabilityLevel( perk.ID, perkRank );
				
				if( availabilityLevel != _level )
				{
					continue;
				}
				
				var unlockCost = new FriendlyGameResource( res );
				perkList.Add( new PerkRewardInfo( _level, perk.ID, perkRank, unlockCost.VirtualCost ) );
			}
			
			// When several ranks unlock at the same level, the lowest rank wins: ranks 2 and 1
			// both unlocking at level 5 give rank 1. No match gives null.
			var sortedPerks = perkList.OrderBy( item => item.Rank );
			return sortedPerks.Count() > 0 ? sortedPerks.ToList()[ 0 ] : null;
		}
		
		public PerkRewardInfo GetPerkAtCurrentLevel ()
		{
			return GetPerkAtLevel( CurrentLevel );
		}
		
		public IList<PerkRewardInfo> GetPerksUpToLevel( int _max )
		{
			var rewards = new List<PerkRewardInfo>();
			for( int i = 1; i <= _max; i++ )
			{
				PerkRewardInfo info = GetPerkAtLevel( i );
				if( info != null )
				{
					rewards.Add( info );
				}
			}
			
			return rewards;
		}

		public PerkRewardInfo GetNextNewUnlockedPerk ()
		{
			var rewards = GetPerksUpToLevel( CurrentLevel );
			foreach( var reward in rewards )
			{
				if( reward == null )
				{
					continue;
				}
				
				// Only first ranks count as new unlocks, and perks the player already has are
				// skipped. The result is the unowned rank-1 perk at the lowest level.
				if( reward.Rank > 1 )
				{
					continue;
				}
				
				if( PerkStateProvider.HasPerk( reward.PerkID ) )
				{
					continue;
				}
				
				return reward;
			}
			
			return null;
		}
		
		public PerkRewardInfo GetPerkAtNextLevel ()
		{			
			return GetPerkAtLevel( CurrentLevel + 1 );
		}

		public PerkRewardInfo GetNextAvailablePerk ()
		{
			// The search starts just above the current level. If the current level is already at
			// or past MaxLevel, the loop never runs and null is returned.
			for( int level = CurrentLevel + 1; level <= MaxLevel; level++ )
			{
				PerkRewardInfo perk = GetPerkAtLevel( level );
				if( perk != null )
				{
					return perk;
				}
			}
			
			return null;
		}
		#endregion
		
		private int CurrentLevel
		{
			get
			{
				int i;
				// Level_1 is never checked, and probing stops at the first missing Level_N. Owning
				// Level_2 and Level_3 but not Level_4 gives 3, lacking Level_2 gives 1, and the
				// result is capped at 199.
				for( i = 2; i < 200; i++ )
				{
					string levelID = string.Format( "Level_{0}", i );
					if( Luminus.Instance.UserHasResource( levelID ) == false )
					{
						break;
					}
				}
				
				return ( i - 1 );
			}
		}
		
		private int MaxLevel
		{
			get
			{
				var statsProvider = ServicesByType.GetService<IProgressStatsProvider>();
				return statsProvider.MaxLevel;
			}
		}
		
		private IList<GameResource> AllPerkResources
		{
			get { return Luminus.Instance.ResourceMgr.GetResourcesByTrait( "perk" ); }
		}
		
		private int GetPerkAvailabilityLevel( string _perkID, int _rank )
		{
			IPerkInfo perk = PerkInfoProvider.GetItem( _perkID );
            return perk.GetUnlockAvailabilityLevel( _rank );
		}
		
		private ILevelInfoProvider LevelInfoProvider
		{
			get { return ServicesByType.GetService<ILevelInfoProvider>(); }
		}
		
		private static IPerkInfoProvider PerkInfoProvider
		{
			get
			{
				return ServicesByType.GetService<IPerkInfoProvider>();
			}
		}

		private static IPerkStateProvider PerkStateProvider
		{
			get
			{
				return ServicesByType.GetService<IPerkStateProvider>();
			}
		}
	}
}
