/*
 * Applies one metric modification to a metrics provider: it infers the metric type from the
 * modification's value, reads any existing value under that key, asks a TransformHelper for the
 * new value and writes it back only when the helper reports a change.
 */
using System;
using Brimenex.GameMetrics;
using Brimenex.State;

namespace Brimenex.GameMetrics {
    public class MetricModifyHelper {

        TransformHelper m_transformHelper;

        public MetricModifyHelper(TransformHelper _transformHelper) {
            m_transformHelper = _transformHelper;
        }

        /// <summary>
        /// Builds its own TransformHelper when none is supplied.
        /// </summary>
        public MetricModifyHelper() {
            m_transformHelper = new TransformHelper();
        }

        public bool ModifyMetrics(IMetricsProvider _metrics, MetricModificationData _modification) {
            bool modified = false;
            object result = null;

            // The type comes from the number kind StringUtils.GetNumberType reports for the new
            // Value, with INT mapped to INT, DECIMAL to FLOAT and all else to STRING, not from the
            // stored metric, so a key held as an int but modified with a decimal value is looked
            // up with TryGetMetric<float>.
            MetricType metricType = GameMetricsConsts.GetMetricType(ValleRia.Utils.String.StringUtils.GetNumberType(_modification.Value));

            switch (metricType) {
                case MetricType.FLOAT: {
                    float value;
                    // An existing value is transformed with GetUpdatedValue, while a missing key
                    // takes GetFirstTimeValue; both report through modified.
                    if (_metrics.Metrics.TryGetMetric<float>(_modification.Key, out value)) {
                        result = m_transformHelper.GetUpdatedValue<float>(value, _modification, out modified);
                    }
                    else {
                        result = m_transformHelper.GetFirstTimeValue<float>(_modification, out modified);
                    }
                    // Unchanged results are not written, and result is unboxed to the branch's
                    // type.
                    if (modified) {
                        _metrics.Metrics.FloatMetrics.AddMetric(_modification.Key, (float)result);
                    }
                    break;
                }
                case MetricType.INT: {
                    int value;
                    if (_metrics.Metrics.TryGetMetric<int>(_modification.Key, out value)) {
                        result = m_transformHelper.GetUpdatedValue<int>(value, _modification, out modified);
                    }
                    else {
                        result = m_transformHelper.GetFirstTimeValue<int>(_modification, out modified);
                    }
                    if (modified) {
                        _metrics.Metrics.IntMetrics.AddMetric(_modification.Key, (int)result);
                    }
                    break;
                }
                case MetricType.STRING: {
                    string value;
                    if (_metrics.Metrics.TryGetMetric<string>(_modification.Key, out value)) {
                        result = m_transformHelper.GetUpdatedValue<string>(value, _modification, out modified);
                    }
                    else {
                        result = m_transformHelper.GetFirstTimeValue<string>(_modification, out modified);
                    }
                    if (modified) {
                        _metrics.Metrics.StringMetrics.AddMetric(_modification.Key, (string)result);
                    }
                    break;
                }
            }

            // True only when the transform reported a change and the value was written.
            return modified;
        }
    }
}
