// Stand-in for the Unibill billing plugin: a product ID and how it is bought.
namespace Unibill
{
	public class ProductDefinition
	{
		public ProductDefinition(string id, PurchaseType type)
		{
			Id = id;
			Type = type;
		}

		public string Id { get; private set; }
		public PurchaseType Type { get; private set; }
	}
}
