/*
 * Reads level rewards from the Level_N game resources. Each level's reward is the Worth of its
 * valuable context, fetched for one level or gathered for levels 1 to N.
 */
using System.Collections.Generic;

using ValleRia.Application;

using Brimenex.Core;
using Brimenex.Resources;

using Brimenex.Content.Core;

namespace ZENLALIA
{
	public class LumBasedLevelInfoProvider : ILevelInfoProvider
	{
		public LumBasedLevelInfoProvider()
		{
		}

		#region ILevelInfoProvider Interface
		public ResourceCollection GetRewardsAtLevel ( int _level )
		{
			ResourceCollection rewards = new ResourceCollection();
			string levelID = LevelInfoUtils.GetLevelID( _level );
			
			GameResource levelResource = Luminus.Instance.ResourceMgr.GetResource( levelID );
			// A missing resource or a missing valuable context yields an empty collection, not
			// null.
			if( levelResource == null )
			{
				return rewards;
			}
			
			ValuableContext valuable = levelResource.GetContext<ValuableContext>( ContextConsts.kTraitValuable );
			if( valuable == null )
			{
				return rewards;
			}
			
			rewards = valuable.Worth;
			
			return rewards;
		}

		public IDictionary<int, ResourceCollection> GetRewawrdsUpToLevel ( int _level )
		{
			var rewards = new Dictionary<int, ResourceCollection>();
			
			// Levels start at 1, so zero or a negative level gives an empty dictionary. The null
			// check only skips a level whose Worth is null.
			for( int i = 1; i <= _level; i++ )
			{
				ResourceCollection reward = GetRewardsAtLevel( i );
				if( reward == null )
				{
					continue;
				}
				
				rewards.Add( i, reward );
			}
			
			return rewards;
		}
		#endregion
	}
}
