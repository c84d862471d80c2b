/*
 * Allows an ad after any QuickGame, after a CustomWorkout only once its state is Complete, and
 * never for any other mode.
 */
using ValleRia.Application;
using ValleRia.Logging;

namespace ZENLALIA {
	public class StandardAdEligibilityFilter : IAdEligibilityFilter {
		public StandardAdEligibilityFilter() {
		}

		public bool AllowAd(PlaySessionMode _mode, PlaySessionState _state) {
			switch(_mode) {
				case PlaySessionMode.QuickGame: {
					return true;
				}
				case PlaySessionMode.CustomWorkout: {
					return _state == PlaySessionState.Complete;
				}

			}
			return false;
		}
	}
}
