namespace Brimenex.Commands
{
	///<summary>
	/// Contains parameters that can be used to find the device an arbitrary user is assigned to. 
	///</summary>
	public class DeviceRetrievalParams : AbstractCommandParams
	{

		/// <summary>
		/// Both values are set only by the constructor and are exposed read-only.
		/// </summary>
		string m_userToken;
		string m_platform;

		public DeviceRetrievalParams(string _userToken, string _platform)
		{
			m_platform = _platform;
			m_userToken = _userToken;
		}

		public string UserToken
		{
			get
			{
				return m_userToken;
			}
		}

		public string Platform
		{
			get
			{
				return m_platform;
			}
		}
		
	}
}
