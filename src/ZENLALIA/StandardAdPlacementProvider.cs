/*
 * Maps a session mode to its results-screen placement ID for QuickGame and CustomWorkout only;
 * every other mode gets an empty string, not null.
 */
using ValleRia.Application;

namespace ZENLALIA {
	public class StandardAdPlacementProvider : IAdPlacementProvider {
		public StandardAdPlacementProvider() {
		}

		public string GetPlacementBySessionMode(PlaySessionMode _mode) {
			switch (_mode) {
				case PlaySessionMode.QuickGame: {
					return "ResultsSingleGame";
				}
				case PlaySessionMode.CustomWorkout: {
					return "ResultsWorkoutComplete";
				}
				default: {
					return string.Empty;
				}
			}
		}
	}
}
