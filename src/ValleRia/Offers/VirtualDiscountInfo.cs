using System.Collections.Generic;

namespace ValleRia.Offers {

	/// <summary>
	/// Simple model-container for storing information about virtual discounts.
	/// If another type of discount is needed later, you can come up with something more complex.
	/// </summary>
	public class VirtualDiscountInfo {

		private IDictionary<string, int> m_originalCosts;
		private IDictionary<string, int> m_offerCosts;

		/// <summary>
		/// Constructor
		/// </summary>
		public VirtualDiscountInfo() {
			m_originalCosts = new Dictionary<string, int>();
			m_offerCosts = new Dictionary<string, int>();
		}

		/// <summary>
		/// Sets the original and offer costs for the given resource.
		/// </summary>
		/// <param name="_resourceID">The ID of the resource for which to set the costs.</param>
		/// <param name="_original">The original resource cost.</param>
		/// <param name="_offer">The offer cost for that resource.</param>
		public void AddCost(string _resourceID, int _original, int _offer) {
			// Both maps are always written together, so a second call for the same resource
			// overwrites both costs.
			m_originalCosts[_resourceID] = _original;
			m_offerCosts[_resourceID] = _offer;
		}
		
		/// <summary>
		/// Returns the absolute discounted amount for the given resource, or zero if there is still no offer for the given resource.
		/// </summary>
		/// <returns>The absolute cost discount.</returns>
		/// <param name="_resourceID">The ID of the resource for which to return the discount.</param>
		public int GetAbsoluteDiscount(string _resourceID) {
			if(!m_originalCosts.ContainsKey(_resourceID) || !m_offerCosts.ContainsKey(_resourceID)) {
				return 0;
			}
			// Can be negative when the offer cost exceeds the original, e.g. 80 - 100 = -20.
			return m_originalCosts[_resourceID] - m_offerCosts[_resourceID];
		}

		/// <summary>
		/// Returns the relative discounted amount for the given resource, or zero if there is still no offer for the given resource, or if the original
		/// cost is zero, or negative.
		/// </summary>
		/// <returns>The relative cost discount.</returns>
		///<param name="_resourceID">The ID of the resource for which to return the discount.</param>
		public float GetRelativeDiscount(string _resourceID) {
			if(!m_originalCosts.ContainsKey(_resourceID) || !m_offerCosts.ContainsKey(_resourceID)) {
				return 0.0f;
			}
			int original = m_originalCosts[_resourceID];
			int offer = m_offerCosts[_resourceID];
			// Guards division by zero and negative originals; e.g. original 200, offer 150 gives
			// 0.25.
			if(original > 0) {
				// Multiplying by 1.0f forces float division, otherwise integer division would
				// truncate 50/200 to 0.
				return 1.0f * (original - offer) / original;
			}
			return 0.0f;
		}
	}
}
