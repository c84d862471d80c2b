/*
 * Computes new metric values from a MetricModificationData whose Value is text. GetFirstTimeValue
 * parses that text for a metric with no value yet. GetUpdatedValue combines it with the current
 * value by the action: replace, add, subtract, or replace only when the new value is greater or
 * lower. Each private helper picks its arithmetic by the MetricType that GameMetricsConsts reports
 * for T and parses floats with the invariant culture, so "1.5" reads the same on every locale.
 * Each one reports through _success whether a new value came out. A bad number leaves the current
 * value in place, but only FormatException is caught.
 */
namespace Brimenex.GameMetrics
{
    using System;
    using System.Reflection.Emit;
    using UnityEngine;
    using System.Globalization;

    public class TransformHelper
    {
        public TransformHelper()
        {
        }

        /// <summary>
        /// Returns default(T) with _success false when the text cannot be parsed or T maps to no
        /// store. Convert turns a null string into 0, so a null Value gives 0 with _success true
        /// for an int or float metric, but fails for a string metric.
        /// </summary>
        public T GetFirstTimeValue<T>(MetricModificationData _modData, out bool _success)
        {
            MetricType type = GameMetricsConsts.GetMetricType<T>();
            object value = GetReplaceValue(_modData.Value, type, out _success);
            // Overrides the helper's flag: GetReplaceValue leaves _success true for a type it has
            // no case for, so this null check is what turns that case into a failure.
            _success = value != null;
            if (_success)
            {
                return (T) value;
            }

            return default(T);
        }

        /// <summary>
        /// _success tells whether the metric changed. For REPLACE_GT and REPLACE_LT it is false
        /// both on a parse failure and when the comparison keeps the current value, so false does
        /// not always mean bad input.
        /// </summary>
        public T GetUpdatedValue<T>(T _currentVal, MetricModificationData _modData, out bool _success)
        {
            MetricType type = GameMetricsConsts.GetMetricType<T>();
            object result = null;
            // Stays true for an action with no case below, and result then stays null.
            _success = true;

            switch (_modData.ActionType)
            {
                case MetricModifyAction.REPLACE:
                    result = GetReplaceValue(_modData.Value, type, out _success);
                    // A failed replace keeps the current value instead of returning null.
                    result = _success ? result : _currentVal;
                    break;
                case MetricModifyAction.ADD:
                    result = GetAddValue(_currentVal, _modData.Value, type, out _success);
                    break;
                case MetricModifyAction.SUBTRACT:
                    result = GetSubtractValue(_currentVal, _modData.Value, type, out _success);
                    break;
                case MetricModifyAction.REPLACE_GT:
                    result = GetReplaceGreaterThanValue(_currentVal, _modData.Value, type, out _success);
                    break;
                case MetricModifyAction.REPLACE_LT:
                    result = GetReplaceLowerThanValue(_currentVal, _modData.Value, type, out _success);
                    break;
            }

            // Each branch yields an object of T's own type, boxed for int and float, so this cast
            // unboxes it back.
            return (T) result;
        }

        /// <summary>
        /// Parses the text into the boxed value of the type: "42" gives 42 for INT, and "0.25"
        /// gives 0.25f for FLOAT. On a FormatException result stays null and _success goes false; a
        /// type with no case also returns null but keeps _success true.
        /// </summary>
        private object GetReplaceValue(string _newValStr, MetricType _type, out bool _success)
        {
            object result = null;
            _success = true;
            switch (_type)
            {
                case MetricType.INT:
                    {
                        try
                        {
                            // Parses with the current culture; a number outside int range raises
                            // OverflowException, which is not caught here.
                            result = Convert.ToInt32(_newValStr);
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }
                        }

                        break;
                    }

                case MetricType.FLOAT:
                    {
                        try
                        {
                            // The invariant culture makes '.' the decimal separator, so "1.5" is
                            // read as one and a half whatever the device's locale.
                            result = Convert.ToSingle(
                                _newValStr,
                                CultureInfo.InvariantCulture.NumberFormat);
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }
                        }

                        break;
                    }

                case MetricType.STRING:
                    {
                        // Any text, including an empty string, is taken as it is.
                        result = _newValStr;
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Adds the parsed text to the current value: current 5 with "3" gives 8, and 1.5f with
        /// "0.25" gives 1.75f. On a parse failure, and for strings, it returns the current value
        /// with _success false; a type with no case returns null.
        /// </summary>
        private object GetAddValue(
            object _currentVal,
            string _newValStr,
            MetricType _type,
            out bool _success)
        {
            _success = true;
            switch (_type)
            {
                case MetricType.INT:
                    {
                        try
                        {
                            // Converts the boxed current value back to int before adding; the text
                            // must parse as a whole number, so "2.5" raises FormatException and
                            // keeps the current value.
                            int currentValue = Convert.ToInt32(_currentVal);
                            int newValue = Convert.ToInt32(_newValStr);
                            return currentValue + newValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.FLOAT:
                    {
                        try
                        {
                            float currentValue = Convert.ToSingle(
                                _currentVal,
                                CultureInfo.InvariantCulture.NumberFormat);
                            float newValue = Convert.ToSingle(
                                _newValStr,
                                CultureInfo.InvariantCulture.NumberFormat);
                            return currentValue + newValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.STRING:
                    {
                        // Adding is not defined for strings, so the value is kept and the change
                        // is reported as not made.
                        _success = false;
                        return _currentVal;
                    }
            }

            _success = false;
            return null;
        }

        /// <summary>
        /// Mirrors GetAddValue with subtraction, so current 5 with "3" gives 2 and with "-3" gives
        /// 8, under the same failure rules.
        /// </summary>
        private object GetSubtractValue(
            object _currentVal,
            string _newValStr,
            MetricType _type,
            out bool _success)
        {
            _success = true;
            switch (_type)
            {
                case MetricType.INT:
                    {
                        try
                        {
                            int currentValue = Convert.ToInt32(_currentVal);
                            int newValue = Convert.ToInt32(_newValStr);
                            return currentValue - newValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.FLOAT:
                    {
                        try
                        {
                            float currentValue = Convert.ToSingle(
                                _currentVal,
                                CultureInfo.InvariantCulture.NumberFormat);
                            float newValue = Convert.ToSingle(
                                _newValStr,
                                CultureInfo.InvariantCulture.NumberFormat);
                            return currentValue - newValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.STRING:
                    {
                        _success = false;
                        return _currentVal;
                    }
            }

            _success = false;
            return null;
        }

        /// <summary>
        /// Replaces only when the parsed value is strictly larger: current 10 with "12" gives 12
        /// and _success true, while "10" or "8" keep 10 with _success false. Strings and types with
        /// no case also keep the current value with _success false.
        /// </summary>
        private object GetReplaceGreaterThanValue(
            object _currentVal,
            string _newValStr,
            MetricType _type,
            out bool _success)
        {
            _success = true;
            switch (_type)
            {
                case MetricType.INT:
                    {
                        try
                        {
                            int currentValue = Convert.ToInt32(_currentVal);
                            int newValue = Convert.ToInt32(_newValStr);

                            if (newValue > currentValue)
                            {
                                return newValue;
                            }
                            _success = false;
                            // Returns the converted copy of the current value, which holds the
                            // same number.
                            return currentValue;

                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.FLOAT:
                    {
                        try
                        {
                            float currentValue = Convert.ToSingle(
                                _currentVal,
                                CultureInfo.InvariantCulture.NumberFormat);
                            float newValue = Convert.ToSingle(
                                _newValStr,
                                CultureInfo.InvariantCulture.NumberFormat);

                            if (newValue > currentValue)
                            {
                                return newValue;
                            }
                            _success = false;
                            return currentValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }
            }

            _success = false;
            return _currentVal;
        }

        /// <summary>
        /// Mirrors GetReplaceGreaterThanValue with a strict less-than: current 10 with "8" gives 8,
        /// while "10" or "12" keep 10 with _success false.
        /// </summary>
        private object GetReplaceLowerThanValue(
            object _currentVal,
            string _newValStr,
            MetricType _type,
            out bool _success)
        {
            _success = true;
            switch (_type)
            {
                case MetricType.INT:
                    {
                        try
                        {
                            int currentValue = Convert.ToInt32(_currentVal);
                            int newValue = Convert.ToInt32(_newValStr);
                            if (newValue < currentValue)
                            {
                                return newValue;
                            }

                            _success = false;
                            return currentValue;

                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }

                case MetricType.FLOAT:
                    {
                        try
                        {
                            float currentValue = Convert.ToSingle(
                                _currentVal,
                                CultureInfo.InvariantCulture.NumberFormat);
                            float newValue = Convert.ToSingle(
                                _newValStr,
                                CultureInfo.InvariantCulture.NumberFormat);
                            if (newValue < currentValue)
                            {
                                return newValue;
                            }

                            _success = false;
                            return currentValue;
                        }
                        catch (FormatException exc)
                        {
                            if (exc != null)
                            {
                                _success = false;
                            }

                            return _currentVal;
                        }
                    }
            }

            _success = false;
            return _currentVal;
        }

        /// <summary>
        /// Concatenates for strings only, so "ab" with "cd" gives "abcd". _currentVal must not be
        /// null, since ToString is called on it; other types keep the current value with _success
        /// false.
        /// </summary>
        private object GetAppendValue(
            object _currentVal,
            string _newValStr,
            MetricType _type,
            out bool _success)
        {
            _success = true;
            switch (_type)
            {
                case MetricType.STRING:
                    {
                        string currentVal = _currentVal.ToString();
                        return currentVal + _newValStr;
                    }
            }

            _success = false;
            return _currentVal;
        }
    }
}
