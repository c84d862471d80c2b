using ValleRia.Collections;
using ValleRia.Core;
using ValleRia.Logging;
using System.Collections.Generic;

namespace ValleRia.Offers {
	public class PerPlatformDisplayFilter : IOfferDisplayFilter {


		private IDictionary<string, IOfferDisplayFilter> m_filtersByPlatform;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Offers.PerPlatformDisplayFilter"/> class.
		/// </summary>
		/// <param name="_filtersByPlatform">
		/// Filters by platform. As key use the platform name for specific platform filters. Use empty string as key to specify the default filter which will
		/// be used in case a filter for the current platform is not found.
		/// </param>
		public PerPlatformDisplayFilter(IDictionary<string, IOfferDisplayFilter> _filtersByPlatform) {
			// The dictionary is kept by reference, not copied.
			m_filtersByPlatform = _filtersByPlatform;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Offers.PerPlatformDisplayFilter"/> class.
		/// </summary>
		/// <param name="_filtersByPlatform">
		/// Filters by platform. As key use the platform name for specific platform filters.
		/// </param>
		/// <param name="_defaultFilter">Default filter that will be used if no suitable filter was found for the current platform.</param>
		public PerPlatformDisplayFilter(IDictionary<string, IOfferDisplayFilter> _filtersByPlatform, IOfferDisplayFilter _defaultFilter) 
			: this(_filtersByPlatform) {
			// This writes the default into the caller's dictionary under the empty key,
			// overwriting any existing default there.
			m_filtersByPlatform[string.Empty] = _defaultFilter;
		}
		
		public bool ShoulDisplayOffer(Offer _offer) {
			IOfferDisplayFilter filter = FindSuitableFilter();
			if(filter == null) {
				// When no filter is found, the offer is allowed rather than blocked.
				Logger.Error("Cannot find offer display filter for the current platform: " + SW.CurrentPlatformName + 
				             ".Will return true, i.e. it will allow the offer to be displayed.");
				return true;
			}
			return filter.ShoulDisplayOffer(_offer);
		}

		private IOfferDisplayFilter FindSuitableFilter() {
			string currentPlatform = SW.CurrentPlatformName;
			IOfferDisplayFilter filter;
			// An exact platform match wins over the empty-key default.
			if(m_filtersByPlatform.TryGetValue(currentPlatform, out filter)) {
				return filter;
			}
			if(m_filtersByPlatform.TryGetValue(string.Empty, out filter)) {
				return filter;
			}
			return null;
		}

		public override string ToString() {
			return string.Format("[PerPlatformDisplayFilter FiltersByPlatform={0}]", m_filtersByPlatform.Dump());
		}
	}
}
