namespace Brimenex.Commands
{
	///<summary>
	/// This is the parameter class for the 'get_state' AbstractCommand, which signals the server to send the client a user state in this case, possibility of using local data or not.
	///</summary>
	public class UserStateRequestParams : AbstractCommandParams
	{
		public UserStateRequestType requestType;

		/// <summary>
		/// The request type decides whether local data may be used for the user state.
		/// </summary>
		public UserStateRequestParams(UserStateRequestType _requestType)
		{
			requestType = _requestType;
		}
	}
}
