using UnityEngine;
using System;
using System.Globalization;
using System.Text;

namespace ValleRia.Collections {
	/// <summary>
	/// Extensions for IConvertible interface.
	/// </summary>
	public static class ConvertibleExtensions {
		/// <summary>
		/// Converts an <see cref="IConvertible"/> object (string, long, float...) to a given type using CultureInfo.InvariantCulture
		/// as format provider.
		/// If the conversion is not provided in this method, we fall bakc on the generic <see cref="IConvertible"/> conversion.
		/// If the object cannot be converted, an InvalidCastException will be thrown.
		/// </summary>
		/// <returns>The <see cref="IConvertible"/> object converted to type T.</returns>
		/// <param name="_obj">Object.</param>
		/// <typeparam name="T">The type to convert the IConvertible object.</typeparam>
		public static T Convert<T>(this IConvertible _obj) {
			return _obj.Convert<T>(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts an <see cref="IConvertible"/> object (string, long, float...) to a given type using a specific format provider.
		/// If the conversion is not provided in this method, we fall bakc on the generic <see cref="IConvertible"/> conversion.
		/// If the object cannot be converted, an InvalidCastException will be thrown.
		/// </summary>
		/// <returns>The <see cref="IConvertible"/> object converted to type T.</returns>
		/// <param name="_obj">Object.</param>
		/// <typeparam name="T">The type to convert the IConvertible object.</typeparam>
		public static T Convert<T>(this IConvertible _obj, IFormatProvider _formatProvider) {
			// A T outside the list below falls back on the generic IConvertible.ToType conversion.
			// Every check runs even after a match, but at most one can
			// match.
			object value = null;
			if (typeof(T) == typeof(Boolean)) {
				value = _obj.ToBoolean(_formatProvider);
			}
			if (typeof(T) == typeof(Byte)) {
				value = _obj.ToByte(_formatProvider);
			}
			if (typeof(T) == typeof(DateTime)) {
				// DateTime conversion depends on the format provider, so "01/02/2000" parses
				// differently under the invariant culture than under a day-first culture.
				value = _obj.ToDateTime(_formatProvider);
			}
			if (typeof(T) == typeof(Decimal)) {
				value = _obj.ToDecimal(_formatProvider);
			}
			if (typeof(T) == typeof(Double)) {
				value = _obj.ToDouble(_formatProvider);
			}
			if (typeof(T) == typeof(Int16)) {
				value = _obj.ToInt16(_formatProvider);
			}
			if (typeof(T) == typeof(Int32)) {
				// ToInt32 on a string throws FormatException for text like "1.5", and
				// OverflowException for values out of range such as "3000000000".
				value = _obj.ToInt32(_formatProvider);
			}
			if (typeof(T) == typeof(Int64)) {
				value = _obj.ToInt64(_formatProvider);
			}
			if (typeof(T) == typeof(SByte)) {
				value = _obj.ToSByte(_formatProvider);
			}
			if (typeof(T) == typeof(Single)) {
				value = _obj.ToSingle(_formatProvider);
			}
			if (typeof(T) == typeof(String)) {
				value = _obj.ToString(_formatProvider);
			}
			if (typeof(T) == typeof(UInt16)) {
				value = _obj.ToUInt16(_formatProvider);
			}
			if (typeof(T) == typeof(UInt32)) {
				value = _obj.ToUInt32(_formatProvider);
			}
			if (typeof(T) == typeof(UInt64)) {
				value = _obj.ToUInt64(_formatProvider);
			}
			if (value == null) {
				value = _obj.ToType(typeof(T), _formatProvider);
			}
			// The boxed value is unboxed to T, and that only succeeds because each branch produced
			// exactly T.
			return (T)value;
		}
	}
}
