/*
 * Logs in by posting one form field, login_data, which holds a serialized map of the app version
 * and the device info. When an auth method is named, the map also holds the auth data and the
 * create-new flag. The returned tokens go out in a TokensReceived event, and Execute does not
 * return until a UserTokenHandled event answers it.
 */
using System;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Commands;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.Events;
using Brimenex.Authentication;
using Brimenex.DeviceInfo;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;
using ValleRia.StlAbstraction.Net;

namespace Brimenex.Commands.Executable.Online {
	public class Login : BasicOnlineCommand {
		private const string RequestKey = "login_data";
		private const string AppVersionKey = "app_version";
		private const string DeviceKey = "device";
		private const string AuthenticationKey = "auth";
		private const string CreateNewKey = "create_new";
		private ILuminusDeviceInfoProvider m_deviceInfo;
		private ISerializer m_serializer;
		
		public Login(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory, ILuminusDeviceInfoProvider _deviceInfo, ISerializer _serializer) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory)
		{
			m_deviceInfo = _deviceInfo;
			m_serializer = _serializer;
			
			Logger.Info("Created Login class");
		}
		
		public override void Execute()
		{
			Logger.Info(this + " Will now execute the command");
			
			IWebRequest req = GetRequest("login/");
			
			Logger.Info(" request=" + req);
			
			ServerResponseTokenList response = GetFromServerWithPost(req, GetPostData()) as ServerResponseTokenList;
			
			if (response == null) { return; }
			
			// Blocks until UserTokenHandled arrives, so the login command does not finish before
			// the tokens have been handled.
			DispatchHelper<UserTokenHandled>.DispatchAndWait(m_eventDispatcher, new TokensReceived(response.Tokens));
		}
		
		private Dictionary<string, string> GetPostData()
		{
			LoginParams loginParams = m_basicCommand.parameters as LoginParams;
			
			AuthMethodInfo authInfo = loginParams.AuthInfo;
			bool forceCreateProfile = loginParams.ForceCreateProfile;
			
			// The whole device-info provider is placed in the map, so the serializer decides which
			// of its members are sent.
			var dict = new Dictionary<string, object>() {
				{ AppVersionKey, m_deviceInfo.AppVersion },
				{ DeviceKey, m_deviceInfo }
			};
			
			// Without a named method, both auth and create_new are left out, so ForceCreateProfile
			// has an effect only alongside an auth method.
			if (authInfo != null && !String.IsNullOrEmpty(authInfo.Method)) {
				dict.Add(AuthenticationKey, authInfo);
				dict.Add(CreateNewKey, forceCreateProfile);
			}
			
			SerializationData loginData = new SerializationData(dict);
			string loginSerialized = m_serializer.Serialize(loginData);
			
			return new Dictionary<string, string>()
				{
					{ RequestKey, loginSerialized }
				};
		}
	}
}
