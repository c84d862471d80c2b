using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using ValleRia.Collections;
using ValleRia.Utils.Date;

namespace ValleRia.Utils.String
{
	/// <summary>
	/// String helpers: splitting into typed items (one or two levels of separators), joining,
	/// conversion of a string to a value, number kind, bools written as "1"/"0" or "true"/"false".
	/// Values are read with the invariant culture.
	/// </summary>
	public static class StringUtils
	{
		#region Split
		public static IEnumerable<string> Split(this string _str, string _separator, StringSplitOptions _options)
		{
			return _str.Split(new string[] { _separator }, _options);
		}

		public static IEnumerable<string> Split(this string _str, char _separator, StringSplitOptions _options)
		{
			return _str.Split(new char[] { _separator }, _options);
		}

		public static IEnumerable<T> Split<T>(this string _str, string _separator, StringSplitOptions _options)
		{
			return Split(_str, _separator, _options).Select(item => Convert<T>(item));
		}

		public static IEnumerable<T> Split<T>(this string _str, char _separator, StringSplitOptions _options)
		{
			return Split(_str, _separator, _options).Select(item => Convert<T>(item));
		}

		/// <summary>
		/// Splits on _outerSeparator, then each part on _innerSeparator.
		/// </summary>
		public static IEnumerable<IEnumerable<string>> Split(this string _str, string _outerSeparator, string _innerSeparator, StringSplitOptions _options)
		{
			return Split<string>(_str, _outerSeparator, _innerSeparator, _options);
		}

		public static IEnumerable<IEnumerable<T>> Split<T>(this string _str, string _outerSeparator, string _innerSeparator, StringSplitOptions _options)
		{
			return Split(_str, _outerSeparator, _options).Select(part => Split<T>(part, _innerSeparator, _options));
		}

		public static IEnumerable<IEnumerable<T>> Split<T>(this string _str, char _outerSeparator, char _innerSeparator, StringSplitOptions _options)
		{
			return Split(_str, _outerSeparator, _options).Select(part => Split<T>(part, _innerSeparator, _options));
		}
		#endregion

		#region Join
		/// <summary>
		/// Joins the items' string forms (an empty string for a null item) with _separator.
		/// </summary>
		public static string Join(this IEnumerable _items, string _separator)
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;
			foreach (object item in _items)
			{
				if (!first)
				{
					builder.Append(_separator);
				}
				builder.Append(item == null ? string.Empty : item.ToString());
				first = false;
			}
			return builder.ToString();
		}
		#endregion

		#region Conversion
		/// <summary>
		/// Converts the string to T. A DateTime may be given as a UNIX timestamp, a byte[] is the
		/// UTF-8 bytes of the string. Throws when the string is no T.
		/// </summary>
		public static T Convert<T>(string _value)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)_value;
			}
			if (typeof(T) == typeof(bool))
			{
				bool result;
				if (!TryParseBool(_value, out result))
				{
					throw new FormatException("Not a bool: " + _value);
				}
				return (T)(object)result;
			}
			if (typeof(T) == typeof(byte[]))
			{
				return (T)(object)Encoding.UTF8.GetBytes(_value);
			}
			if (typeof(T) == typeof(DateTime))
			{
				long timestamp;
				if (long.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out timestamp))
				{
					return (T)(object)timestamp.dateFromUNIXTimestamp();
				}
			}
			if (!(typeof(IConvertible).IsAssignableFrom(typeof(T))))
			{
				throw new InvalidCastException("Cannot convert a string to " + typeof(T));
			}
			return ConvertibleExtensions.Convert<T>(_value);
		}

		/// <summary>
		/// "1"/"true" and "0"/"false" (any case, spaces around ignored); _default for anything else.
		/// </summary>
		public static bool ToBool(this string _value, bool _default = false)
		{
			bool result;
			return TryParseBool(_value, out result) ? result : _default;
		}

		public static NumberType GetNumberType(this string _value)
		{
			long integer;
			if (long.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
			{
				return NumberType.INT;
			}
			decimal number;
			if (decimal.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				return NumberType.DECIMAL;
			}
			return NumberType.NOT_A_NUMBER;
		}

		private static bool TryParseBool(string _value, out bool _result)
		{
			_result = false;
			if (_value == null)
			{
				return false;
			}
			string value = _value.Trim().ToLowerInvariant();
			if (value == "1" || value == "true")
			{
				_result = true;
				return true;
			}
			if (value == "0" || value == "false")
			{
				return true;
			}
			return false;
		}
		#endregion

		#region Formatting
		public static string Fmt(this string _format, params object[] _args)
		{
			return string.Format(_format, _args);
		}

		/// <summary>
		/// "PascalCaseWord" with "_" gives "Pascal_Case_Word": the separator goes before each upper
		/// case letter that follows a lower case letter or digit.
		/// </summary>
		public static string PascalCaseToSeparated(this string _str, string _separator)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < _str.Length; i++)
			{
				char c = _str[i];
				if (i > 0 && char.IsUpper(c) && (char.IsLower(_str[i - 1]) || char.IsDigit(_str[i - 1])))
				{
					builder.Append(_separator);
				}
				builder.Append(c);
			}
			return builder.ToString();
		}
		#endregion
	}
}
