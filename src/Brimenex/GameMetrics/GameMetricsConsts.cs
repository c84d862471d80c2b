/*
 * Translates metric modify actions to and from their lowercase text names, and maps generic types
 * and the string utility's number kinds onto MetricType and back. The two action methods
 * round-trip for the five known actions; anything else falls to a sentinel value rather than
 * throwing. LAST_ACCESS is a shared metric key name.
 */
using Brimenex.GameMetrics;
using System;

namespace Brimenex.GameMetrics {

    public static class GameMetricsConsts {
        public static string GetMetricActionName(MetricModifyAction _action) {
            switch (_action) {
                case MetricModifyAction.ADD: return "add";
                case MetricModifyAction.SUBTRACT: return "subtract";
                case MetricModifyAction.REPLACE: return "replace";
                case MetricModifyAction.REPLACE_GT: return "replace_gt";
                case MetricModifyAction.REPLACE_LT: return "replace_lt";
                // Actions outside the five named ones, INVALID_ACTION included, yield an empty
                // string.
                default: return string.Empty;
            }
        }

        public static MetricModifyAction GetActionFromName(string _name) {
            // Matching is exact and case-sensitive, so "Add" returns INVALID_ACTION.
            switch (_name) {
                case "add": return MetricModifyAction.ADD;
                case "subtract": return MetricModifyAction.SUBTRACT;
                case "replace": return MetricModifyAction.REPLACE;
                case "replace_gt": return MetricModifyAction.REPLACE_GT;
                case "replace_lt": return MetricModifyAction.REPLACE_LT;
                default: return MetricModifyAction.INVALID_ACTION;
            }
        }

        public static MetricType GetMetricType<T>() {
            Type t = typeof(T);
            // Only exact type matches count; double, long or a nullable int all give INVALID_TYPE.
            if (t == typeof(int)) {
                return MetricType.INT;
            }
            if (t == typeof(float)) {
                return MetricType.FLOAT;
            }
            if (t == typeof(string)) {
                return MetricType.STRING;
            }
            return MetricType.INVALID_TYPE;
        }

        public static MetricType GetMetricType(ValleRia.Utils.String.NumberType _nType) {
            switch (_nType) {
                case ValleRia.Utils.String.NumberType.INT: return MetricType.INT;
                case ValleRia.Utils.String.NumberType.DECIMAL: return MetricType.FLOAT;
                // Any kind other than INT or DECIMAL, including not-a-number, is treated as a
                // string metric.
                default: return MetricType.STRING;
            }
        }

        public static ValleRia.Utils.String.NumberType GetNumberType(MetricType _type) {
            switch (_type) {
                case MetricType.INT: return ValleRia.Utils.String.NumberType.INT;
                case MetricType.FLOAT: return ValleRia.Utils.String.NumberType.DECIMAL;
                default: return ValleRia.Utils.String.NumberType.NOT_A_NUMBER;
            }
        }

        public const string LAST_ACCESS = "brimenex_last_access";
    }
}
