/*
 * Keeps one user's metrics in three typed stores (ints, floats and strings) and routes each add,
 * lookup and type query to one store. The store is chosen by a MetricType that is either passed in
 * or derived from a generic type argument through GameMetricsConsts. The same ID can exist in more
 * than one store. Typed lookups see each store separately, while GetMetricType and
 * GetSerializationData settle such overlaps by a fixed order. The properties can swap a whole
 * store, and GetSerializationData flattens all three stores into one dictionary keyed by metric
 * ID.
 */
namespace Brimenex.GameMetrics
{
    using System.Collections.Generic;
    using System.Globalization;
    using ValleRia.Serialization;
    using UnityEngine;

    /// <summary>
    /// Class containing metrics for one specific user. Stored in user state.
    /// </summary>
    public class MetricsContainer : IMetricsValueStorage, IMetricsProvider, ISerializable, IMetricsValueProvider
    {
        /// <summary>
        /// One store per MetricType, and the three are independent, so "score" as an int and
        /// "score" as a float are two separate metrics.
        /// </summary>
        private MetricsState<float> m_floats;
        private MetricsState<int> m_ints;
        private MetricsState<string> m_strings;

        /// <summary>
        /// Takes the stores as given, without copying them; Clone uses this to build a container
        /// around cloned stores.
        /// </summary>
        public MetricsContainer(MetricsState<float> _floats, MetricsState<int> _ints, MetricsState<string> _strings)
        {
            this.m_floats = _floats;
            this.m_ints = _ints;
            this.m_strings = _strings;
        }

        public MetricsContainer()
            : this(new MetricsState<float>(), new MetricsState<int>(), new MetricsState<string>())
        {
        }

        /// <summary>
        /// Used to add a new metric to the container
        /// </summary>
        public void AddMetric(string _metricID, object _value, MetricType _type)
        {
            // The boxed value must hold exactly the type named by _type: unboxing with (int) on a
            // boxed long or double throws InvalidCastException, and so does (float) on a boxed
            // double. A MetricType with no case here drops the value without error.
            switch (_type)
            {
                case MetricType.INT:
                    this.m_ints.AddMetric(_metricID, (int) _value);
                    break;
                case MetricType.FLOAT:
                    this.m_floats.AddMetric(_metricID, (float) _value);
                    break;
                case MetricType.STRING:
                    this.m_strings.AddMetric(_metricID, (string) _value);
                    break;
            }
        }

        /// <summary>
        /// Checks only the store for _type, so an ID held as a float reports false when asked as
        /// INT; a type without a store, such as INVALID_TYPE, gives false.
        /// </summary>
        public bool HasMetric(string _metricID, MetricType _type)
        {
            switch (_type)
            {
                case MetricType.INT:
                    return this.m_ints.HasMetric(_metricID);
                case MetricType.FLOAT:
                    return this.m_floats.HasMetric(_metricID);
                case MetricType.STRING:
                    return this.m_strings.HasMetric(_metricID);
                default:
                    return false;
            }
        }

        public bool HasMetric<T>(string _metricID)
        {
            // Maps T to a store through GameMetricsConsts, so HasMetric<int>("x") checks the int
            // store.
            MetricType type = GameMetricsConsts.GetMetricType<T>();
            return HasMetric(_metricID, type);
        }

        /// <summary>
        /// The fallback is returned only when the metric is absent or T maps to no store; a stored
        /// value equal to default(T), such as 0, is still returned as stored.
        /// </summary>
        public T GetMetric<T>(string _metricID, T _fallback)
        {
            T value;
            if (!this.TryGetMetric(_metricID, out value))
            {
                return _fallback;
            }

            return value;
        }

        public bool TryGetMetric<T>(string _metricID, out T _value)
        {
            MetricType type = GameMetricsConsts.GetMetricType<T>();

            // Set before the switch so the out parameter holds default(T) on every false return.
            _value = default(T);
            switch (type)
            {
                case MetricType.INT:
                {
                    object result;
                    if (this.m_ints.HasMetric(_metricID))
                    {
                        result = this.m_ints.GetMetric(_metricID);
                        // The stored value is boxed into object and unboxed to T, which matches
                        // because T is the type that selected this store.
                        _value = (T)result;
                        return true;

                    }
                }
                    return false;
                case MetricType.FLOAT:
                {
                    object result;
                    if (this.m_floats.HasMetric(_metricID))
                    {
                        result = this.m_floats.GetMetric(_metricID);
                        _value = (T)result;
                        return true;
                    }
                    return false;
                }
                case MetricType.STRING:
                {
                    object result = null;
                    if (this.m_strings.HasMetric(_metricID))
                    {
                        result = this.m_strings.GetMetric(_metricID);
                        _value = (T)result;
                        return true;
                    }

                    return false;
                }
            }

            // Reached only when T maps to none of the INT, FLOAT or STRING cases.
            return false;
        }

        #region IMetricsProvider implementation

        /// <summary>
        /// Used by MetricsReceiver to access container
        /// </summary>
        public MetricsContainer Metrics
        {
            // The container is its own provider, so it can be handed directly to code that takes
            // an IMetricsProvider.
            get { return this; }
        }

        public MetricsContainer Clone()
        {
            // Passes the clones in the constructor's float, int, string order; each store has a
            // different type parameter, so a mixed-up order would not compile.
            return new MetricsContainer(this.m_floats.Clone(), this.m_ints.Clone(), this.m_strings.Clone());
        }

        #endregion

        /// <summary>
        /// Gets or sets the float metrics. Needed for serializer reflection
        /// </summary>
        /// <value>The float metrics.</value>
        public MetricsState<float> FloatMetrics
        {
            get
            {
                return this.m_floats;
            }

            set
            {
                this.m_floats = value;
            }
        }

        public MetricsState<int> IntMetrics
        {
            get
            {
                return this.m_ints;
            }

            set
            {
                this.m_ints = value;
            }
        }

        public MetricsState<string> StringMetrics
        {
            get
            {
                return this.m_strings;
            }

            set
            {
                this.m_strings = value;
            }
        }

        /// <summary>
        /// Checks floats first, then ints, then strings, so an ID held in both the float and int
        /// stores reports FLOAT; INVALID_TYPE means no store has it.
        /// </summary>
        public MetricType GetMetricType(string _metricID)
        {
            if (this.m_floats.HasMetric(_metricID))
            {
                return MetricType.FLOAT;
            }

            if (this.m_ints.HasMetric(_metricID))
            {
                return MetricType.INT;
            }

            if (this.m_strings.HasMetric(_metricID))
            {
                return MetricType.STRING;
            }

            return MetricType.INVALID_TYPE;
        }

        public override string ToString()
        {
            // Each part relies on its store's own ToString.
            return string.Format("[MetricsContainer: FloatMetrics={0}, IntMetrics={1}, StringMetrics={2}]", FloatMetrics, IntMetrics, StringMetrics);
        }

        public SerializationData GetSerializationData()
        {
            // Every value goes in as a string, so the result does not record which store a metric
            // came from.
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Ints go in first and each ContainsKey check keeps the first entry per ID, so on a
            // clash the int wins over the float and the string; GetMetricType, by contrast,
            // favours the float.
            foreach (KeyValuePair<string, int> kvp in m_ints.GetAllMetrics())
            {
                if (!result.ContainsKey(kvp.Key))
                {
                    // Format "0" writes the integer with no decimals or group separators, so 1234
                    // becomes "1234".
                    result.Add(kvp.Key, kvp.Value.ToString("0"));
                }
            }

            foreach (KeyValuePair<string, float> kvp in m_floats.GetAllMetrics())
            {
                if (!result.ContainsKey(kvp.Key))
                {
                    // Floats are written with seven decimals, so 1.5f becomes "1.5000000". The
                    // invariant culture decides the decimal separator here.
                    result.Add(kvp.Key, kvp.Value.ToString("0.0000000", CultureInfo.InvariantCulture));
                }
            }

            foreach (KeyValuePair<string, string> kvp in m_strings.GetAllMetrics())
            {
                if (!result.ContainsKey(kvp.Key))
                {
                    result.Add(kvp.Key, kvp.Value);
                }
            }

            return new SerializationData(result);
        }
    }
}
