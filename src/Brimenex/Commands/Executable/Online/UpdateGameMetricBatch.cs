/*
 * Online command that overrides the URI and request data of its GetGameMetrics base, so the whole
 * metric batch is sent to the batch update endpoint as one serialized value under the "batch" key.
 */
using Brimenex.Commands;
using Brimenex.Commands.Executable;
using Brimenex.Commands.Executable.Online;
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;
using ValleRia.Serialization;
using ValleRia.StlAbstraction.Net;
using ValleRia.Utils.Http;
using System.Collections.Generic;

namespace Brimenex.Commands.Executable.Online
{
	/// <summary>
	/// This commands updates the state for a batch of metrics. If any of the comands in the batch fails, all fail.
	/// </summary>
	public class UpdateGameMetricBatch : GetGameMetrics
	{
		readonly private ISerializer m_serializer;

		public UpdateGameMetricBatch(BasicCommand _cmd, IEventDispatcher _eventDispatcher, Brimenex.Core.IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory, ISerializer _serializer) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory)
		{
			m_serializer = _serializer;
		}

		protected override string GetURI()
		{
			return "game/gamification/update_metric/batch/";
		}

		protected override Dictionary<string, string> GetDataForRequest()
		{
			// The cast expects the command's parameters to be a BatchMetricsStateParams; any other
			// non-null type throws InvalidCastException here.
			return new Dictionary<string, string> {
				{ "batch", m_serializer.Serialize((BatchMetricsStateParams)m_basicCommand.parameters) }
			};
		}
	}
}
