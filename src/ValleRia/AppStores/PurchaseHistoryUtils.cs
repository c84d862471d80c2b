using System;
using System.Text;
using ValleRia.Logging;
using ValleRia.Utils.String;

namespace ValleRia.AppStores
{
    /// <summary>
    /// Provides handy helpers methods related to serialization and unserialization of data.
    /// </summary>
    /// 
    public static class PurchaseHistoryUtils
    {
        /// <summary>
        /// Writes one field per line in a fixed order: id, price, localized price, currency,
        /// consumable flag, receipt, restored flag. UnserializePurchaseInfo reads the fields back
        /// by position, so the order must not change.
        /// </summary>
        public static string SerializePurchaseInfo(Product _product, bool _restoredPurchase)
        {
           	try
            {
                StringBuilder builder = new StringBuilder();
				builder.AppendLine( _product.ProductId );
				// Price is written with two decimals, for example 0.99 becomes "0.99". The
				// culture's decimal separator is used.
				builder.AppendLine( _product.Price.ToString("0.00") );
				builder.AppendLine( _product.LocalizedPrice );
				builder.AppendLine( _product.CurrencyCode );
				builder.AppendLine( (_product.IsConsumable == true) ? "1" : "0" ); 
				builder.AppendLine( _product.Receipt );	
                builder.AppendLine( (_restoredPurchase == true) ? "1" : "0" );	
                
                return builder.ToString();
            }
            catch(Exception)
            {
                // Returns null on failure; the storage getters filter out null entries.
                Logger.Error("Exception when serializing product : " + _product + ". Will return a null instance.");
                return null;
            }
        }

		public static string SerializePurchaseInfo(PurchaseInfo _info)
		{
			return SerializePurchaseInfo(_info.ProductObj, _info.IsRestoredPurchase);
		}
		
		public static PurchaseInfo UnserializePurchaseInfo(string _serialized)
		{
			try
			{
				// Splits on Environment.NewLine to match AppendLine. Text saved with a different
				// line ending will not split into fields.
				string[] vars = _serialized.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
				string id = vars[0];
				// Convert.ToSingle uses the current culture, the same culture the serializer used.
				float price = Convert.ToSingle(vars[1]);
				string localizedPrice = vars[2];
				string currency = vars[3];
				bool isConsumable = (vars[4].ToBool() == true);
				string receipt = vars[5];

                // Extensibility point : here as we might not find the item
                // especially in case of a game update as this was introduced
                // in the second version of the class.
				bool isRestoredPurchase = false;
				// Older records have only six fields, so their restored flag defaults to false.
				if (vars.Length >= 7)
				{
                    // these items were added during development - this check allows
                    // loading older savefiles.
					isRestoredPurchase = (vars[6].ToBool() == true);
				}

				return new PurchaseInfo(new Product(isConsumable, id, price, localizedPrice, currency, receipt), isRestoredPurchase);
			}
			catch (Exception)
			{
    			Logger.Error("Exception when unserializing product info string: " + _serialized + ". Will return a null instance.");
				return null;
			}
		}
    }
}
