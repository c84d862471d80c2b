/*
 * Serializable record of one metric change: action, key and text value. It is turned into a
 * three-entry map under "action", "key" and "value".
 */
using ValleRia.Serialization;
using System.Collections.Generic;

namespace Brimenex.GameMetrics
{
	public class MetricModificationData : ISerializable
	{
		public MetricModifyAction ActionType;
		public string Key;
		public string Value;

		public MetricModificationData (MetricModifyAction _actionType, string _dataKey, string _dataValue)
		{
			ActionType = _actionType;
			Key = _dataKey;
			Value = _dataValue;
		}
		
		public SerializationData GetSerializationData()
		{
			// The action enum is converted to its name string by GameMetricsConsts before
			// serializing.
			string actionName = GameMetricsConsts.GetMetricActionName(ActionType);
			return new SerializationData(new Dictionary<string, string>()
			{
				{"action", actionName},
				{"key", Key},
				{"value", Value}
			});
		}
	}
}
