using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Brimenex;
using ValleRia.Collections;

/**
 * A container for a particular set of metrics, and an API over that
 * container.
 * 
 * It's basically a fancy wrapper around a Dictionary, it's not that
 * interesting.
 *
 */
namespace Brimenex.GameMetrics {
    public class MetricsState<T>  {

        #region Fields
        private Dictionary<string, T> m_metrics;
        #endregion
        

        /**
         * Initializes a new instance of the MetricsState class.
         */
        public MetricsState() {
            m_metrics = new Dictionary<string, T>();
        }

        /**
         * Returns the metric by metricname, or the default for the type if
         * the metric does not exist.
         */
        public T GetMetric(string _name) {
            // default(T) is 0 for numeric types and null for reference types, so a missing metric
            // and a stored zero look the same. Use HasMetric to tell them apart.
            return GetMetric(_name, default(T));
        }

        /**
         * Gets the metric, or the fallback if the metric does not exist
         */
        public T GetMetric(string _name, T _fallback) {
            T result;
            if ( ! m_metrics.TryGetValue(_name, out result)) {
                result = _fallback;
            }
            return result;
        }

        /**
         * Returns a dictionary of all metrics from this state
         */ 
        public Dictionary<string, T> GetAllMetrics() {
            // This hands back the live dictionary rather than a copy, so changes a caller makes to
            // it change this state.
            return m_metrics;
        }

        /**
         * Adds the metric by name, replacing any metric of the same name.
         */
        public void AddMetric(string _name, T _val) {
            // The indexer overwrites a duplicate name instead of throwing. A null name throws.
            m_metrics[_name] = _val;
        }

        /**
         * Checks if this state has a given metric
         */
        public bool HasMetric(string _name) {
            return m_metrics.ContainsKey(_name);
        }


        /**
         * Clones this metrics state. Warning -- this is a shallow copy, the
         * metric values themselves are shared with the original.
         */
        public MetricsState<T> Clone() {
            var newState = new MetricsState<T>();
            foreach(var k in m_metrics.Keys.ToArray()) {
                // Every key comes from this dictionary, so the default fallback is never used
                // here.
                newState.AddMetric(k, this.GetMetric(k));
            }
            return newState;
        }

        /// <summary>
        /// Does this MetricsState have no metrics?
        /// </summary>
        public bool IsEmpty() {
            return this.m_metrics.Count == 0;
        }



        /**
         * toString()
         */
        public override string ToString() {
            return string.Format("[MetricsState type={0} Metrics={1}]", 
                                 typeof(T),
                                 m_metrics.Dump());
        }
    }
}
