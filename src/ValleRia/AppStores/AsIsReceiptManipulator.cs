namespace ValleRia.AppStores
{
    /// <summary>
    /// A receipt manipulator that does not change the receipt.
    /// </summary>
	public class AsIsreceiptManipulator : IReceiptManipulator
	{
		/// <summary>
		/// Passes the receipt through unchanged.
		/// </summary>
		public AsIsreceiptManipulator()
		{
		}

		public string ManipulateReceipt(string _receipt)
		{
			return _receipt;
		}
	}
}
