/*
 * Builds the two display filters. The in-game filter gives mistake saves a header, gives the ends
 * of time and move extensions the full screen, and hides score, XP and token effects. The
 * results-screen filter gives scoring effects a header at most once per perk and hides the in-game
 * effects.
 */
using ValleRia.Logging;

namespace ZENLALIA.Perks.Display
{
	public static class PerkDisplayFilterFactory
	{
		public static IPerkDisplayFilter GetInGameFilter()
		{			

			MaxUsePerkDisplayFilter filter = new MaxUsePerkDisplayFilter();			
			filter.AddEffectsInfinite(NotificationType.Header, new string[] {"mistake-save"});			
			filter.AddEffectsInfinite(NotificationType.FullScreen, new string[] {"time-extension-end", "extra-moves-end"});
			filter.AddEffectsInfinite(NotificationType.None, new string[] {"in-game-score-speed", "in-game-score-mistake", "end-game-score", "end-game-xp", "end-game-tokens"});
			return filter;
		
		}
		
		public static IPerkDisplayFilter GetResultScreenFilter()
		{			
			
			MaxUsePerkDisplayFilter filter = new MaxUsePerkDisplayFilter();
			filter.AddEffectsOncePerPerk(NotificationType.Header, new string[]{"in-game-score-speed", "in-game-score-mistake", "end-game-score", "end-game-xp", "end-game-tokens", "energy-refill-best-score"});
			filter.AddEffectsInfinite(NotificationType.None, new string[]{"mistake-save", "time-extension-start", "time-extension-end"});
			return filter;						
		}		
	}
}
