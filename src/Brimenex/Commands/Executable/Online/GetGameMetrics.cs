/*
 * Fetches the user's game metrics and publishes them as a GameMetricsUpdate event. Subclasses
 * change the endpoint, the posted data and the event through the three virtual hooks.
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
	public class GetGameMetrics : BasicOnlineCommand {
		public GetGameMetrics(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		public override void Execute()
		{
			IWebRequest req = GetRequest(GetURI());
			
			Dictionary<string, string> data = GetDataForRequest();
			// A null from GetDataForRequest keeps the request a GET, while any dictionary turns it
			// into a form POST. A failed or mistyped reply gives null, and then no event is
			// raised.
			ServerResponseGameMetrics response = (data == null) ? GetFromServer(req) as ServerResponseGameMetrics
															    : GetFromServerWithPost(req, data) as ServerResponseGameMetrics;
			
			if (response == null) { return; }
			
			m_eventDispatcher.DispatchEvent(GetEvent(response));
		}
		
		protected virtual Event GetEvent(ServerResponseGameMetrics _response)
		{
			return new GameMetricsUpdate(_response.Metrics);
		}
		
		protected virtual string GetURI() { return "game/gamification/user_metrics/"; }
		protected virtual Dictionary<string, string> GetDataForRequest() { return null; }
	}
}
