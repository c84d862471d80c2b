/*
 * Fetches the game's resource list with a GET and publishes it as a ResourcesChange event. A
 * failed request publishes nothing, since the base class has already reported the error.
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
	public class GetResourceList : BasicOnlineCommand {	
		
		public GetResourceList(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{
			IWebRequest req = GetRequest("game/resources/");
			ServerResponseResources response = GetFromServer(req) as ServerResponseResources;
			
			// A reply of a different response type also ends here, because the `as` cast yields
			// null.
			if (response == null) { return; }
			
			m_eventDispatcher.DispatchEvent(new ResourcesChange(response.Resources, true));
		}
	}
}
