namespace ValleRia.AppStores
{
	/// <summary>
	/// Wraps a Product with information on whether the purchase was restored. We store those flags so
	/// that during automatic restorations (at app start time), the app can ignore products which are 
	/// due to be restored.
	/// </summary>
	public class PurchaseInfo
	{
		private Product m_product;
		
		private bool m_isRestoredPurchase;
		
		/// <summary>
		/// Pairs a product with the flag that says whether it came from a restore; the pair is
		/// stored and read back as one record.
		/// </summary>
		public PurchaseInfo(Product _product, bool _isRestoredPurchase)
		{
			m_product = _product;
			m_isRestoredPurchase = _isRestoredPurchase;
		}
		
		public Product ProductObj
		{
			get { return m_product; }
		}
		
		public bool IsRestoredPurchase
		{
			get { return m_isRestoredPurchase; }
		}
	}
}
