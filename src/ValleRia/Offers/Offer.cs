using System;
using ValleRia.PromoCampaigns;

namespace ValleRia.Offers {

	/// <summary>
	/// A concrete implementation for an offer.
	/// </summary>
	public sealed class Offer : AbstractPromotionalItem {

		private string m_offerID;
		private string m_originalResourceID;
		private string m_associatedItemID;
		private DiscountType m_discountType;

		/// <summary>
		/// Constructor from passed parameters.
		/// </summary>
		/// <param name="_offerID">The unique ID of this offer. Server should guarantee uniqueness.</param>
		/// <param name="_originalItemID">The resource ID of the resource that is being offered/discounted.</param>
		/// <param name="_assocItemID">The associated purchasable item used to actually make the purchase.</param>
		/// <param name="_discountType">Type of discount this offer represents (virtual or real).</param>
		/// <param name="_expirationDate">The date/time after which this offer shouldn't be accessible, in UTC, expressed in GMT+0:00.</param>
		public Offer(string _offerID, string _originalItemID, string _assocItemID, DiscountType _discountType, DateTime _expirationDate) : base(_expirationDate) {
			// Expires is computed once in the base constructor from the expiration date and the
			// current UTC time, not on each read.
			m_offerID = _offerID;
			m_originalResourceID = _originalItemID;
			m_associatedItemID = _assocItemID;
			m_discountType = _discountType;
		}

		/// <summary>
		/// Offer ID getter.
		/// </summary>
		/// <value>The offer ID.</value>
		public string OfferID {
			get { return m_offerID; }
		}
		/// <summary>
		/// Resource ID getter.
		/// </summary>
		/// <value>The resource ID.</value>
		public string OriginalItemID {
			get { return m_originalResourceID; }
		}
		/// <summary>
		/// Associated purchasable item ID getter.
		/// </summary>
		/// <value>The associated purchasable item ID.</value>
		public string PurchasableItemID {
			get { return m_associatedItemID; }
		}
		/// <summary>
		/// Discount type getter.
		/// </summary>
		/// <value>The discount type.</value>
		public DiscountType DiscountType {
			get { return m_discountType; }
		}

		/// <returns>A string reprezentation of this <see cref="Offer"/> object.</returns>
		public override string ToString() {
			// Expires and ExpirationDate come from the base class; a date a year or more away is
			// reported with Expires false.
			return String.Format("[Offer: OfferID={0}, OriginalItemID={1}, PurchasableItemID={2} DiscountType={3}, Expires={4}, ExpirationDate={5}]",
				OfferID, OriginalItemID, PurchasableItemID, DiscountType, Expires, ExpirationDate);
		}
	}
}
