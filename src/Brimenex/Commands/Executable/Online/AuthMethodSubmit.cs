/*
 * Online command that submits an authentication method to the server. It builds a request for the
 * auth/submit/ path and posts the method, UUID and metadata from the command's AuthParams as form
 * fields. It then reports whether the server answered with success through an AuthSubmitResult
 * event.
 */
using System.Collections.Generic;

using Brimenex.Core;
using Brimenex.DeviceInfo;
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Serialization;

namespace Brimenex.Commands.Executable.Online
{
	/// <summary>
	/// Authentication method submit command.
    /// </summary>
    /// <remarks>Online command.</remarks>
    public class AuthMethodSubmit : BasicOnlineCommand
	{
		private const string AuthMethodKey = "auth_method";
		private const string UUIDKey = "auth_uuid";
		private const string MetaKey = "auth_metadata";
		
		private ILuminusDeviceInfoProvider m_deviceInfo;
        private ISerializer m_serializer;
		
		public AuthMethodSubmit(BasicCommand _cmd, IEventDispatcher _eventDispatcher , IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory , IHttpRequestFactory _requestFactory, ILuminusDeviceInfoProvider _deviceInfo , ISerializer _serializer)
			: base(_cmd , _eventDispatcher, _idProvider, _parserFactory , _requestFactory)
		{
			m_deviceInfo = _deviceInfo;
            m_serializer = _serializer;
		}

		public override void Execute()
		{
			IWebRequest request = GetRequest("auth/submit/");
			
			ServerResponseBasic response = GetFromServerWithPost(request, GetPostData());
			// When GetFromServerWithPost returns null, no AuthSubmitResult is dispatched, so
			// listeners hear of neither success nor failure.
			if(null == response)
			{
				return;
			}
			
			// The event carries only the boolean from response.Success(), not the response itself.
			m_eventDispatcher.DispatchEvent(new AuthSubmitResult(response.Success()));
		}

		/// <summary>
		/// Gets the post data.
		/// </summary>
		/// <returns>The post data.</returns>
		private Dictionary<string, string> GetPostData()
		{
			AuthParams authParams = m_basicCommand.parameters as AuthParams;
            string authMethod = authParams.AuthMethod;
			string uuid = authParams.UUID;
			string meta = authParams.MetaString;

			// The three constants are the post field names. Each value is taken from AuthParams as
			// given.
			Dictionary<string, string> postData = new Dictionary<string, string>() {
                {AuthMethodKey, authMethod},
                {UUIDKey, uuid},
                {MetaKey, meta}
			};
			return postData;
		}
	}//class
}//namespace
