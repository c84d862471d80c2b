namespace Brimenex.Commands
{
	///<summary>
	/// This is the parameter class for the 'user_id_by_iap' AbstractCommand, which returns an existing user ID for a user/device in case that the user has already made an IAP purchase. 
	/// The receipt data will be passed here if the user making the AbstractCommand has made any purchases
	///</summary>
	public class UserIDByIAPParams : AbstractCommandParams
	{
		public string resourceID;
		public string iapReceipt;


		/// <summary>
		/// The receipt may be empty when the user has made no purchases.
		/// </summary>
		public UserIDByIAPParams(string _resourceID, string _receipt)
		{
			resourceID = _resourceID;
			iapReceipt = _receipt;
		}
	}
}
