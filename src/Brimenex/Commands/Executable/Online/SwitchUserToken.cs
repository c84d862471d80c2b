/*
 * Posts a request to switch from one user token to another. The old token goes in the X-user-token
 * header and the new one in the form field "to". No event is raised on success, and failures are
 * reported by the base class.
 */
using System.Collections.Generic;
using Brimenex.Authentication;
using Brimenex.Core;
using Brimenex.Commands;
using Brimenex.Servercomm;
using Brimenex.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Online {
	public class SwitchUserToken : BasicOnlineCommand {
		private const string ToUserTokenKey = "to";
		
		public SwitchUserToken(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{
			IWebRequest req = GetRequest("auth/switch/");
			
			TokenSwitchParams switchParams = m_basicCommand.parameters as TokenSwitchParams;
			
			// Overwrites the header that GetRequest may have filled from the identification
			// provider, so the server sees the From token rather than the provider's current one.
			req.Headers["X-user-token"] = switchParams.From.ToString();
			
			ServerResponseToken response = GetFromServerWithPost(req, GetPostData()) as ServerResponseToken;

			if (response == null) { return; }
		}
		
		private Dictionary<string, string> GetPostData()
		{
			TokenSwitchParams switchParams = m_basicCommand.parameters as TokenSwitchParams;
			
			return new Dictionary<string, string>() {
				{ ToUserTokenKey, switchParams.To.ToString() }
			};
		}
	}
}
