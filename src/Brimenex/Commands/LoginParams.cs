using Brimenex.Authentication;

namespace Brimenex.Commands
{
	///<summary>
	/// Params need to be passed to a login command object.
	///</summary>
	public class LoginParams: AbstractCommandParams
	{		
		readonly protected AuthMethodInfo m_authInfo;
		readonly protected bool m_forceCreateProfile;

		/// <summary>
		/// The flag only matters when the server has automatic profile creation turned off.
		/// </summary>
		public LoginParams(AuthMethodInfo _authInfo, bool _forceCreateProfile)
		{
			m_authInfo = _authInfo;
			m_forceCreateProfile = _forceCreateProfile;
		}

		///<summary>
		/// Information about authentication used to authenticate the) user on the server.
		///</summary>
		public AuthMethodInfo AuthInfo
		{
			get
			{
				return m_authInfo;
			}
		}

		///<summary>
		/// Force creating a profile if automatic createion is turned off on the server for the given gameid/deviceType/deviceId.
		///</summary>
		public bool ForceCreateProfile
		{
			get
			{
				return m_forceCreateProfile;
			}
		}

		public override string ToString()
		{
			return string.Format("[LoginParams: AuthInfo={0}, ForceCreateProfile={1}]", AuthInfo, ForceCreateProfile);
		}
		
	}
}
