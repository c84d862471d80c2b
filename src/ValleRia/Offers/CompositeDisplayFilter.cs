using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Offers {
	/// <summary>
	/// A "composite" or "collection" filter. Differs from the ANDFilter and ORFilter in that the specific amount of minimum filters
	/// the given offer needs to pass can be specified instead of the whole collection.
	/// All filters are considered to pass the decision if this value is -1.
	/// </summary>
	public class CompositeDisplayFilter : IOfferDisplayFilter {

		/// <summary>
		/// -1 is also the lower bound checked by the constructor. Values below it, and 0, are
		/// rejected.
		/// </summary>
		public const int USE_ALL_FILTERS = -1;

		private IList<IOfferDisplayFilter> m_filters;

		private int m_minimumFilters;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Offers.CompositeDisplayFilter"/> class.
		/// </summary>
		/// <param name="_minimumFilters">The minumum number of filters the given offer needs to pass. Any positive number is allowed or USE_ALL_FILTERS(-1) if you want that to mean all filters.</param>
		/// <param name="_filters">Filters.</param>
		public CompositeDisplayFilter(int _minimumFilters, IEnumerable<IOfferDisplayFilter> _filters = null) {
			if(_minimumFilters < USE_ALL_FILTERS || _minimumFilters == 0) {
				throw new ArgumentOutOfRangeException("_minimumFilters", "Invalid value for minimum filters: " + _minimumFilters + ". Use a positive int or USE_ALL_FILTERS(-1) for including all filters to the decision.");
			}
			m_minimumFilters = _minimumFilters;
			if(_filters != null) {
				// Filters are copied into a private list, so later changes to the caller's
				// collection have no effect.
				m_filters = _filters.ToList();
			} else {
				m_filters = new List<IOfferDisplayFilter>();
			}
		}

		public bool ShoulDisplayOffer(Offer _offer) {
			int passedFilters = 0;
			int notPassedFilters = 0;

			int filterCount = m_filters.Count;
			int minimumRequired = m_minimumFilters;

			// A requirement larger than the filter count is capped. For example, requiring 5 of 3
			// filters becomes requiring all 3.
			if(minimumRequired > filterCount || minimumRequired == USE_ALL_FILTERS) {
				minimumRequired = filterCount; // We need all filters to pass the decision
			}

			// Filters are evaluated in order and may short-circuit, so later filters are not
			// queried once the result is settled.
			foreach(IOfferDisplayFilter filter in m_filters) {
				if(filter.ShoulDisplayOffer(_offer)) {
					passedFilters++;
				} else {
					notPassedFilters++;
				}

				// With no filters, minimumRequired is 0, but the loop never runs, so an empty
				// composite returns false.
				if(passedFilters >= minimumRequired) {
					return true;
				}

				// This fails once too many filters have failed to ever reach the minimum. For
				// example, needing 2 of 4, a third failure ends the check.
				if(notPassedFilters > filterCount - minimumRequired) {
					return false;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// And display filter.
	/// </summary>
	public class ANDDisplayFilter : CompositeDisplayFilter {
		/// <summary>
		/// -1 is USE_ALL_FILTERS.
		/// </summary>
		public ANDDisplayFilter(params IOfferDisplayFilter[] _filters) : base(-1, _filters) {
		}
	}

	/// <summary>
	/// Or display filter.
	/// </summary>
	public class ORDisplayFilter : CompositeDisplayFilter {
		/// <summary>
		/// Passing a single filter is enough.
		/// </summary>
		public ORDisplayFilter(params IOfferDisplayFilter[] _filters) : base(1, _filters) {
		}
	}
}
