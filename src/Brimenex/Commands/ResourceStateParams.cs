namespace Brimenex.Commands
{
	///<summary>
	/// This is the parameter class for the 'update_user_state_resource' AbstractCommand, which updates a user state for a user resource data.
	///</summary>
	public class ResourceStateParams : AbstractCommandParams
	{
		public string commandType;
		public string resourceID;
		public string dataKey;
		public string dataValue;


		/// <summary>
		/// These fields are public and writable, so they can change after construction.
		/// </summary>
		public ResourceStateParams(string _commandType, string _resourceID, string _dataKey, string _dataValue)
		{
			commandType = _commandType;
			resourceID = _resourceID;
			dataKey = _dataKey;
			dataValue = _dataValue;
		}
	}
}
