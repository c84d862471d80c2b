/*
 * Base for daily boost generators: subclasses choose the session's minigames and report whether
 * the choice is personalized, and can narrow candidate lists through FilterAvailableMinigames.
 */
using System.Collections.Generic;


namespace ZENLALIA
{
	public abstract class AbstractDailyBoostGenerator : IDailyBoostGenerator
	{
		protected AbstractDailyBoostGenerator()
		{
		}

		public abstract IList<string> GetSessionGames(int _total);
		
        protected IList<string> FilterAvailableMinigames(IEnumerable<string> _minigames)
        {
            return ZENLALIALumHelper.Instance.FilterAvailableMinigamesToPlay(_minigames);
        }
        
        public abstract bool IsPersonalized
        {
            get;
        }
	}
}
