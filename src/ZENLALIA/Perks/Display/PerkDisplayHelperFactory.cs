using ValleRia.Events;
using ValleRia.Application;

namespace ZENLALIA.Perks.Display
{
	public static class PerkDisplayHelperFactory
	{
		//Creates a helper to show itens in-game
		public static PerkDisplayHelper CreateMinigameHelper(UnityEngine.GameObject _parent)
		{
			// Each call makes a new filter, so use counts start at zero for each helper.
			return new PerkDisplayHelper(NotificationMgr, _parent, PerkDisplayFilterFactory.GetInGameFilter());
		}
		
		//Creates a helper to show itens on the results screen
		public static PerkDisplayHelper CreateResultsHelper(UnityEngine.GameObject _parent)
		{
			return new PerkDisplayHelper(NotificationMgr, _parent, PerkDisplayFilterFactory.GetResultScreenFilter());
		}
		
		private static IQueuedBriefNotificationMgr NotificationMgr
		{
			// Looked up on every access; the service must be registered before either factory
			// method runs.
			get{return ServicesByType.GetService<IQueuedBriefNotificationMgr>();}
		}
	}
}
