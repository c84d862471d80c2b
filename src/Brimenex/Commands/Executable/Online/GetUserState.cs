/*
 * Fetches the user's saved state with a GET and publishes it from the one reply as two events.
 */
using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Online {
	public class GetUserState : BasicOnlineCommand {
		
		public GetUserState(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{
			IWebRequest req = GetRequest("game/user_state/");
			ServerResponseUserState response = GetFromServer(req) as ServerResponseUserState;
			
			if (response == null) { return; }
			
			// Both events come from the same reply, and the variables event is dispatched before
			// the state event.
			m_eventDispatcher.DispatchEvent(new EnvironmentVariablesChange(response.Vars));
			m_eventDispatcher.DispatchEvent(new UserStateChange(response.State));
		}
		
	}
}
