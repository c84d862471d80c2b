/*
 * Holds the game's metrics in one MetricsContainer and keeps it current from events: a
 * GameMetricsChange replaces the container, while GameMetricModifyBatch and GameMetricModify write
 * individual entries into it. Readers get typed lookups with fallbacks, and callers can add int,
 * float or string metrics directly. Metrics and the Int and String getters hand out the result of
 * Clone, whereas GetMetrics<T> returns the live typed state.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Brimenex.GameMetrics {

    public class GameMetricsMgr : IMetricsProvider, IMetricsValueProvider, ValleRia.Events.IEventReceiver {
        MetricsContainer m_metrics;
        public MetricsContainer Metrics {get {return m_metrics.Clone();}}

        public GameMetricsMgr() {
            m_metrics = new MetricsContainer();
        }

        /// <summary>
        /// A null container from the event becomes an empty one, and a Clone of it is stored
        /// instead of the event's own instance.
        /// </summary>
        private void SetMetrics(MetricsContainer _metrics) {
            if (_metrics == null) {
                _metrics = new MetricsContainer();
            }
            m_metrics = _metrics.Clone();
        }

        /// <summary>
        /// Unlike SetMetrics, this keeps the current container and calls AddMetric once per entry,
        /// in list order.
        /// </summary>
        private void SetPartialMetrics(IList<PartialMetricUpdateInfo> _data) {
            foreach (PartialMetricUpdateInfo info in _data) {
                m_metrics.AddMetric(info.Key, info.Value, info.MetricType);
            }
        }

        private void SetMetric(PartialMetricUpdateInfo _info) {
            m_metrics.AddMetric(_info.Key, _info.Value, _info.MetricType);
        }

        private bool MetricExists(string _key, MetricType _type) {
            switch (_type) {
                case MetricType.FLOAT: return m_metrics.FloatMetrics.HasMetric(_key);
                case MetricType.INT: return m_metrics.IntMetrics.HasMetric(_key);
                case MetricType.STRING: return m_metrics.StringMetrics.HasMetric(_key);
            }
            // Types other than the three stored kinds report false.
            return false;
        }

        /// <summary>
        /// Returns the stored value when TryGetMetric finds one under this name and type, otherwise
        /// the caller's fallback.
        /// </summary>
        public T GetMetric<T>(string _name, T _fallback) {
            T val;
            bool exists = m_metrics.TryGetMetric<T>(_name, out val);

            if (exists) {
                return val;
            }

            return _fallback;
        }

        public bool HasMetric<T>(string _name) {
            return m_metrics.HasMetric<T>(_name);
        }

        public void AddMetric<T>(string _name, T _value) {
            // Boxing to object lets the generic value be cast to int, float or string below; types
            // other than these three are ignored without error.
            object objVal = _value;
            Type t = typeof(T);
            if (t == typeof(int)) {
                m_metrics.IntMetrics.AddMetric(_name, (int)objVal);
            }
            else if (t == typeof(float)) {
                m_metrics.FloatMetrics.AddMetric(_name, (float)objVal);
            }
            else if (t == typeof(string)) {
                m_metrics.StringMetrics.AddMetric(_name, (string)objVal);
            }
        }

        /// <summary>
        /// The casts unbox, so the boxed value must be exactly the named type: a boxed double
        /// passed with MetricType.FLOAT throws InvalidCastException. INVALID_TYPE adds nothing.
        /// </summary>
        public void AddMetric(string _name, object _value, MetricType _type) {
            switch (_type) {
                case MetricType.FLOAT:
                    AddMetric<float>(_name, (float)_value);
                    break;
                case MetricType.INT:
                    AddMetric<int>(_name, (int)_value);
                    break;
                case MetricType.STRING:
                    AddMetric<string>(_name, (string)_value);
                    break;
            }
        }

        /// <summary>
        /// Returns the container's own typed state, not a clone, or null when T is not int, float
        /// or string.
        /// </summary>
        public MetricsState<T> GetMetrics<T>() {
            Type t = typeof(T);
            object obj;
            if (t == typeof(int)) {
                obj = m_metrics.IntMetrics;
            }
            else if (t == typeof(float)) {
                obj = m_metrics.FloatMetrics;
            }
            else if (t == typeof(string)) {
                obj = m_metrics.StringMetrics;
            }
            else {
                return null;
            }
            return (MetricsState<T>)obj;
        }

        public MetricsState<int> GetIntMetrics() {
            return m_metrics.IntMetrics.Clone();
        }

        public MetricsState<string> GetStringMetrics() {
            return m_metrics.StringMetrics.Clone();
        }

        public void notify(ValleRia.Events.Event _event) {
            // Events are matched by their type string; any other type is ignored.
            switch (_event.type) {
                case "GameMetricsChange": {
                    Brimenex.Events.GameMetricsUpdate msg = _event as Brimenex.Events.GameMetricsUpdate;
                    SetMetrics(msg.Metrics);
                    break;
                }
                case "GameMetricModifyBatch": {
                    Brimenex.Events.GameMetricModifyBatch msg = _event as Brimenex.Events.GameMetricModifyBatch;
                    SetPartialMetrics(msg.UpdateInfo);
                    break;
                }
                case "GameMetricModify": {
                    Brimenex.Events.GameMetricModify msg = _event as Brimenex.Events.GameMetricModify;
                    SetMetric(msg.UpdateInfo);
                    break;
                }
            }
        }
    }
}
