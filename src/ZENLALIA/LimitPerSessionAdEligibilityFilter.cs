/*
 * Caps how many ad attempts each play-session mode may have. Counts start at zero for QuickGame,
 * DailyBoost and CustomWorkout, HandleAdAttemptComplete adds one, and AllowAd refuses once the
 * count reaches the mode's maximum.
 */
using System.Collections.Generic;
using ValleRia.Application;

namespace ZENLALIA {
	public class LimitPerSessionAdEligibilityFilter : IAdEligibilityFilter {
		private IDictionary<PlaySessionMode, int> m_maxAdAttemptsPerMode;
		private IDictionary<PlaySessionMode, int> m_adAttemptsPerMode;

		public LimitPerSessionAdEligibilityFilter(int _maxSessionAttempts) : this(new Dictionary<PlaySessionMode, int> {
				{ PlaySessionMode.QuickGame, 	_maxSessionAttempts },
				{ PlaySessionMode.DailyBoost,	_maxSessionAttempts },
				{ PlaySessionMode.CustomWorkout,_maxSessionAttempts },
		}) {
		}

		public LimitPerSessionAdEligibilityFilter(IDictionary<PlaySessionMode, int> _maxPerMode) {
			m_maxAdAttemptsPerMode = _maxPerMode;
			m_adAttemptsPerMode = new Dictionary<PlaySessionMode, int> {
				{ PlaySessionMode.QuickGame, 		0 },
				{ PlaySessionMode.DailyBoost, 		0 },
				{ PlaySessionMode.CustomWorkout, 	0 },
			};
		}

		public bool AllowAd(PlaySessionMode _mode, PlaySessionState _state) {
			// A mode missing from the attempt counts throws KeyNotFoundException, and one missing
			// from the maximums may too. For example, a max of 2 allows at counts 0 and 1 and
			// refuses at 2.
			int count = m_adAttemptsPerMode[_mode];
			int max = m_maxAdAttemptsPerMode[_mode];
			return count < max;
		}

		public void HandleAdAttemptComplete(PlaySessionMode _mode) {
			m_adAttemptsPerMode[_mode]++;
		}
	}
}
