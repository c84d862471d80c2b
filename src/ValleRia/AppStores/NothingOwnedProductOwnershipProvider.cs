namespace ValleRia.AppStores
{
	/// <summary>
	/// Use this default implementation method when no logic has been implemented. 
	/// This method will always return false considering using all products.
	/// </summary>
	public class NothingOwnedProductOwnershipProvider : IProductOwnershipProvider
	{
		public NothingOwnedProductOwnershipProvider()
		{
		}
		
		/// <summary>
		/// Always answers false, so every product counts as not owned and is queued for restore.
		/// </summary>
		public bool UserHasProduct(string _productID)
		{
			return false;
		}
	}
}
