namespace ValleRia.Offers {
	/// <summary>
	/// Little convenience object for communicating offer discount values.
	/// </summary>
	public class IAPDiscountInfo {

		private float m_originalPrice;
		private float m_offerPrice;

		/// <summary>
		/// Both prices default to 0, which gives 0 for both discount values.
		/// </summary>
		public IAPDiscountInfo() {
			
		}

		public IAPDiscountInfo(float _originalPrice, float _offerPrice) {
			m_originalPrice = _originalPrice;
			m_offerPrice = _offerPrice;
		}

		/// <summary>
		/// The difference between the offer price and the original price. Note, this value is positive.
		/// </summary>
		/// <value>The absolute discount.</value>
		public float AbsoluteDiscount {
			// This is positive only when the offer price is below the original. For example, 4.99
			// - 2.99 = 2.00.
			get { return m_originalPrice - m_offerPrice; }
		}

		/// <summary>
		/// The discount as a percentage of the original price. Note, this value is positive.
		/// </summary>
		/// <value>The relative discount.</value>
		public float RelativeDiscount {
			get {
				if(m_originalPrice > 0f) {
					// A fraction, not a percentage. For example, (4.99 - 2.99) / 4.99 ≈ 0.40.
					return (m_originalPrice - m_offerPrice) / m_originalPrice;
				}
				// An original price of zero or below returns 0 to avoid dividing by zero.
				return 0f;
			}
		}

		/// <summary>
		/// The original, IAP server "Apple Tier Price" of the product.
		/// </summary>
		/// <value>The original price.</value>
		public float OriginalPrice {
			get { return m_originalPrice; }
		}

		/// <summary>
		/// The new offer price that resulted by applying a discount to the original price.
		/// </summary>
		/// <value>The offer price.</value>
		public float OfferPrice {
			get { return m_offerPrice; }
		}

		public override string ToString() {
			return string.Format("[IAPDiscountInfo: OriginalPrice={0}, OfferPrice={1}, AbsoluteDiscount={2}, RelativeDiscount={3}]", m_originalPrice, m_offerPrice, AbsoluteDiscount, RelativeDiscount);
		}
	}
}
