/*
 * Immutable result of a percentile lookup: the name it was asked for, the percentile value, and
 * whether it came from live data.
 */
namespace ZENLALIA
{
	namespace Competition
	{
    	public class PercentileInfo
    	{
            public readonly string Name;
            public readonly float Value;
            public readonly bool IsLive;
            
    		public PercentileInfo(string _name, float _value, bool _live)
            {
                Name = _name;
                Value = _value;
                IsLive = _live;
            }
            
            public override string ToString()
            {
                return string.Format("[PercentileInfo Name={0} Percentile={1} Live={2}]", Name, Value, IsLive);
            }

            /// <summary>
            /// Placeholder for a failed lookup: percentile 0 and not live, so callers can tell it
            /// apart from a real result.
            /// </summary>
            public static PercentileInfo GetUnknownOffline(string _name)
            {
                return new PercentileInfo(_name, 0, false);
            }
    	}
    }
}
