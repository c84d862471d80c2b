using System.Collections;
using System.Collections.Generic;
using ValleRia.Logging;
using ValleRia.AppStores;

namespace ValleRia.AppStores
{
    /// <summary>
    /// Application Stores do not exist on a variety of platforms. This generic app store (similar to Null object pattern) is used on those platforms.
    /// </summary>
    public class UnsupportedAppStore : AbstractAppStore
    {
		/// <summary>
		/// Passes null for both base dependencies, since this store has no real backend.
		/// </summary>
		public UnsupportedAppStore () : base(null, null)
		{
		}

		/// <summary>
		/// Only logs an error; no purchase event is ever dispatched.
		/// </summary>
		public override void Buy(Product _product, string _developerPayload = "")
		{
			Logger.Error("IAPs are not supported on this platform. Cannot purchase " + _product.ProductId);
		}

		public override void RequestProductInformation(IList<Product> _products)
		{
			Logger.Error("IAPs are not supported on this platform. No product info will be returned.");
			
			// Trigger the product information event with an empty list as our app store will never be supported on this platform.
			DispatchEvent(new ValleRia.AppStores.Events.ProductInformation(new List<Product>()));
		}
		
		public override void RequestProductInformation(Product _product)
		{
			RequestProductInformation(new List<Product>() { _product });
		}
		
		/// <summary>
		/// No restore events are dispatched, so a restore helper waiting here ends only by its own
		/// timeout.
		/// </summary>
		public override void RestorePurchasesCustom()
		{
			Logger.Error("IAPs are not supported on this platform. Restoring purchases ignored.");
		}
		
		public override Product GetProductInfo(string _productID)
		{
			return null;
		}

		public override string ToString()
		{
			return "[UnsupportedAppStore]";
		}
    }
}
