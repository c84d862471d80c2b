/*
 * Combines several eligibility filters so an ad is allowed only when every one of them allows it,
 * asked in list order.
 */
using System.Collections.Generic;

namespace ZENLALIA {
	public class AndEligibilityFilter : IAdEligibilityFilter {
		private IList<IAdEligibilityFilter> m_filters;


		public AndEligibilityFilter(IList<IAdEligibilityFilter> _filters) {
			m_filters = _filters;
		}

		public AndEligibilityFilter(IAdEligibilityFilter _filter1, IAdEligibilityFilter _filter2) : this(new List<IAdEligibilityFilter>() { _filter1, _filter2 }) {
		}

		/// <summary>
		/// Returns at the first refusal without asking later filters; an empty list allows every
		/// ad.
		/// </summary>
		public bool AllowAd(PlaySessionMode _mode, PlaySessionState _state) {
			foreach (IAdEligibilityFilter filter in m_filters) {
				if(!filter.AllowAd(_mode, _state)){
					return false;
				}
			}
			return true;
		}
	}
}
