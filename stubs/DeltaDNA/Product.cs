// Stand-in for the DeltaDNA analytics SDK: what a transaction spent or earned (real currency, virtual currencies, items).
using System.Collections.Generic;

namespace DeltaDNA
{
	public class Product
	{
		private Dictionary<string, object> realCurrency;
		private readonly List<object> virtualCurrencies = new List<object>();
		private readonly List<object> items = new List<object>();

		public void SetRealCurrency(string type, int amount)
		{
			realCurrency = new Dictionary<string, object>
			{
				{ "realCurrencyType", type },
				{ "realCurrencyAmount", amount }
			};
		}

		public void AddVirtualCurrency(string name, string type, int amount)
		{
			virtualCurrencies.Add(new Dictionary<string, object>
			{
				{ "virtualCurrency", new Dictionary<string, object>
					{
						{ "virtualCurrencyName", name },
						{ "virtualCurrencyType", type },
						{ "virtualCurrencyAmount", amount }
					}
				}
			});
		}

		public void AddItem(string name, string type, int amount)
		{
			items.Add(new Dictionary<string, object>
			{
				{ "item", new Dictionary<string, object>
					{
						{ "itemName", name },
						{ "itemType", type },
						{ "itemAmount", amount }
					}
				}
			});
		}

		public Dictionary<string, object> AsDictionary()
		{
			var result = new Dictionary<string, object>();
			if(realCurrency != null) { result["realCurrency"] = realCurrency; }
			if(virtualCurrencies.Count > 0) { result["virtualCurrencies"] = new List<object>(virtualCurrencies); }
			if(items.Count > 0) { result["items"] = new List<object>(items); }
			return result;
		}
	}
}
