/*
 * Turns the "metrics" object of a response into a MetricsContainer, sorting each scalar entry into
 * float, int or string metrics by the shape of its text. The result is paired with the status in a
 * ServerResponseGameMetrics.
 */
using System;
using System.Globalization;

using TinyJSON;
using Brimenex.GameMetrics;
using Brimenex.ThirdParty.TinyJSON;
using ValleRia.Utils.String;

namespace Brimenex.Servercomm.Json
{
    public class GameMetricsResponseParser : BasicResponseParser
    {
        private const string kMetricsKey = "metrics";

        public GameMetricsResponseParser()  { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            MetricsContainer metrics = ParseMetrics(_data);
            return new ServerResponseGameMetrics(ParseStatus(_data), metrics);
        }

        protected MetricsContainer ParseMetrics(ProxyObject _data)
        {
            if(_data == null) { return null; }

            MetricsContainer container = new MetricsContainer();
            // Without a "metrics" key the result is an empty container, but a non-object "metrics"
            // value returns null below.
            if(_data.HasKey(kMetricsKey))
            {
                ProxyObject metricsObj = _data.GetValue(kMetricsKey) as ProxyObject;
                if(metricsObj == null) { return null; }

                foreach(var entry in metricsObj)
                {
                    string name = entry.Key;
                    Variant value = entry.Value;
                    // Arrays, nested objects and booleans are dropped without a log; only numbers
                    // and strings are kept.
                    if(value is ProxyArray || value is ProxyObject || value is ProxyBoolean) { continue; }

                    string strValue = value.ToString();
                    // The text decides the bucket: whatever GetNumberType reports as DECIMAL is
                    // parsed with the invariant culture, so a '.' separator works on any device
                    // locale. INT goes through Convert.ToInt32, and everything else is stored as a
                    // string under the same name.
                    switch(strValue.GetNumberType())
                    {
                        case NumberType.DECIMAL: container.FloatMetrics.AddMetric(name, Convert.ToSingle(strValue, CultureInfo.InvariantCulture)); break;
                        case NumberType.INT: container.IntMetrics.AddMetric(name, Convert.ToInt32(strValue)); break;
                        default: container.StringMetrics.AddMetric(name, value.ToString()); break;
                    }
                }
            }

            return container;
        }
    }
}
