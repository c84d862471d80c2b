/*
 * Carries one metric change as a type, a key and an untyped value, set by the constructor but held
 * in public writable fields.
 */
namespace Brimenex.GameMetrics
{
    public class PartialMetricUpdateInfo
    {
        public MetricType MetricType;
        public string Key;
        public object Value;

        public PartialMetricUpdateInfo(MetricType _type, string _dataKey, object _dataValue)
        {
            this.MetricType = _type;
            this.Key = _dataKey;
            this.Value = _dataValue;
        }
    }
}
