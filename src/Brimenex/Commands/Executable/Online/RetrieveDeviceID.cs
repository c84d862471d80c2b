/*
 * Asks the server for this device's id by posting the user token and platform, then publishes the
 * returned id in a DeviceIDRetrieved event.
 */
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Servercomm;
using Brimenex.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Online {
	public class RetrieveDeviceID : BasicOnlineCommand {
		private const string UserTokenKey = "user_token";
		private const string PlatformKey = "platform";
	
		public RetrieveDeviceID(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{
			IWebRequest req = GetRequest("device/retrieve/");
			// The request also carries the provider's own user-token header when one is set. That
			// header is separate from the token sent in the body.
			ServerResponseDeviceID response = GetFromServerWithPost(req, GetPostData()) as ServerResponseDeviceID;
			
			if (response == null) { return; }
			
			m_eventDispatcher.DispatchEvent(new DeviceIDRetrieved(response.DeviceUDID));
		}
		
		private Dictionary<string, string> GetPostData()
		{
			// The command's parameters must be DeviceRetrievalParams. With any other type the `as`
			// cast gives null, and building the dictionary throws NullReferenceException.
			DeviceRetrievalParams loginParams = m_basicCommand.parameters as DeviceRetrievalParams;
			
			return new Dictionary<string, string>() {
				{ UserTokenKey, loginParams.UserToken },
				{ PlatformKey, loginParams.Platform }
			};
		}
	}
}
