using System.Linq;
using System.Collections.Generic;

using TinyJSON;

using Brimenex.GameMetrics;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Concrete parameter parser for user metric commands.
	/// </summary>
	public class MetricsParametersParser : IParametersParser
	{
		private const string CommandKey = "action";
		private const string KeyKey = "key";
		private const string ValueKey = "value";

		public AbstractCommandParams ParseParameters(Variant _jsonData)
		{
			// An array means a batch and anything else a single metric; a single entry that fails
			// validation returns null instead of an empty batch.
			ProxyArray batchData = _jsonData as ProxyArray;
			if(batchData == null)
			{// single metric modify state
				return ParseSingleMetricState(_jsonData as ProxyObject);
			}

            // batch of metrics modify state
            var allStates = from Variant x in batchData
                            select ParseSingleMetricState(x as ProxyObject);

            // Invalid entries are silently dropped, so a batch of three with one bad item becomes
            // a batch of two, and an all-bad batch becomes empty.
            var allValidStates = from x in allStates
                                 where x != null
                                 select x;

            List<MetricStateParams> metricStates = (from MetricStateParams x in allValidStates
                                          select x).ToList();

            return new BatchMetricsStateParams(metricStates);
        }
        
        /// <summary>
        /// Parses a single metric state param, as it would arrive in a full command.
        /// </summary>
        protected MetricStateParams ParseSingleMetricState(ProxyObject _jsonData)
        {
            if (null == _jsonData)
            {
                return null;
            }

            // A missing action falls back to the empty name, which maps to INVALID_ACTION for the
            // entry to be rejected.
            MetricModifyAction action = GameMetricsConsts.GetActionFromName(_jsonData.HasKey(CommandKey) ? _jsonData[CommandKey].ToString() : string.Empty);
            if (action == MetricModifyAction.INVALID_ACTION)
            {
                return null;
            }

            // Action, key and value are all required; missing any one rejects just this entry.
            if (!_jsonData.HasKey(KeyKey))
            {
                return null;
            }
            if (!_jsonData.HasKey(ValueKey))
            {
                return null;
            }
            return new MetricStateParams(
                action,
                _jsonData[KeyKey].ToString(),
                _jsonData[ValueKey].ToString()
            );
        }
    }//class
}//namespace
