using System.Globalization;

namespace ValleRia.AppStores
{	
	/// <summary>
	/// Represents an In-App product.
	/// </summary>
	public class Product
	{
        private bool m_isConsumable;
        private string m_productId;
        private float m_price;
        private string m_localizedPrice;
        private string m_currencyCode;
        private string m_receipt;

        public Product(bool _isConsumable, string _id) : this(_isConsumable, _id, 0)
		{
		}

        public Product(bool _isConsumable, string _id, float _price) : this (_isConsumable, _id, _price, _price.ToString("C"), ((RegionInfo.CurrentRegion == null) ? "" : RegionInfo.CurrentRegion.ISOCurrencySymbol))
		{
		}

		public Product(bool _isConsumable, string _id, float _price, string _localizedPrice, string _currency) : this(_isConsumable, _id, _price, _localizedPrice, _currency, string.Empty)
		{
		}

		public Product(bool _isConsumable, string _id, float _price, string _localizedPrice, string _currency, string _receipt)
		{
			m_isConsumable = _isConsumable;
			m_productId = _id;
			m_price = _price;
			m_localizedPrice = _localizedPrice;
			m_currencyCode = _currency;
			m_receipt = _receipt;
		}

		/// <summary>
		/// Gets whether the products is a consumable or not. A consumable object means that the user could buy it multiple times which
		/// means that the item will be bought, consumed, and the app will then ask the user to buy it again if they wish to.
		/// </summary>
		/// <value>If set to <c>true</c> the product will be considered a consumable.</value>
		public bool IsConsumable 
		{ 
			get { return m_isConsumable; }
		}

		public string ProductId
		{ 
			get { return m_productId; }
		}

		public float Price
		{ 
			get { return m_price; }
		}

		public string LocalizedPrice
		{
			get { return m_localizedPrice; }
		}

		public string CurrencyCode 
		{ 
			get { return m_currencyCode; }
		}

		public string Receipt
		{
			get { return m_receipt; }
		}

		/// <summary>
		/// Gets whether the user owns this item.
		/// </summary>
		/// <value>If set to <c>true</c> the user has bought this product.</value>
		public bool IsOwned
		{
			// Any receipt other than the empty string counts as owned, including null.
			get { return m_receipt != string.Empty; }
		}

		public override string ToString()
		{
			// Leaves out the receipt; Dump includes it.
			return string.Format("[Product: IsConsumable={0}, ProductId={1}, Price={2}, LocalizedPrice={3}, CurrencyCode={4}, IsOwned={5}]", IsConsumable, ProductId, Price, LocalizedPrice, CurrencyCode, IsOwned);
		}

		public string Dump()
		{
			return string.Format("[Product: IsConsumable={0}, ProductId={1}, Price={2}, LocalizedPrice={3}, CurrencyCode={4}, Receipt={5}, IsOwned={6}]", IsConsumable, ProductId, Price, LocalizedPrice, CurrencyCode, Receipt, IsOwned);
		}
	}
}
