/*
 * Changes one game metric by reusing GetGameMetrics with three differences: another endpoint, a
 * non-null POST body, and a GameMetricModifyBatch event in place of GameMetricsUpdate.
 */
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Servercomm;
using Brimenex.GameMetrics;
using Brimenex.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Online {
	public class UpdateGameMetric : GetGameMetrics {
		public UpdateGameMetric(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory) {}
		
		protected override string GetURI() { return "game/gamification/update_metric/"; }
		
		protected override Event GetEvent(ServerResponseGameMetrics _response)
		{
			return new GameMetricModifyBatch(_response.Metrics);
		}
		
		protected override Dictionary<string, string> GetDataForRequest()
		{
			// This is a direct cast, so parameters of any other type throw InvalidCastException
			// here rather than giving null.
			MetricModificationData data = ((MetricStateParams)m_basicCommand.parameters).ModificationData;
			
			string action = GameMetricsConsts.GetMetricActionName(data.ActionType);
			
			// Returning a dictionary, never null, is what makes the inherited Execute send a POST
			// instead of a GET.
			return new Dictionary<string, string>() {
				{ "action", action },
				{ "key", data.Key },
				{ "value", data.Value }
			};
		}
	}
}
