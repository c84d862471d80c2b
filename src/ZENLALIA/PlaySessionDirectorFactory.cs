/*
 * Creates the session director that matches a play mode: quick game, daily boost or custom
 * workout; any other mode gives null.
 */
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA
{
	public class PlaySessionDirectorFactory
	{
		public PlaySessionDirectorFactory()
		{
		}
		
		public static IPlaySessionDirector Create(PlaySessionMode _mode, IPlaySession _session, IAction _gobackAction)
		{
			switch(_mode)
			{
			case PlaySessionMode.QuickGame:
                return new QuickGameSessionDirector(_session, _gobackAction);
			case PlaySessionMode.DailyBoost:
                return new DailyBoostSessionDirector(_session, _gobackAction);
			case PlaySessionMode.CustomWorkout:
                return new CustomWorkoutSessionDirector(_session, _gobackAction);
			}
			// Callers must handle null for any mode not listed above.
			return null;
		}
	}
}
