// Stand-in for the TinyJSON library: the base of every parsed JSON value, with its conversions.
using System;
using System.Globalization;

namespace TinyJSON
{
	public abstract class Variant : IConvertible
	{
		protected static readonly IFormatProvider FormatProvider = CultureInfo.InvariantCulture;

		public virtual TypeCode GetTypeCode()
		{
			return TypeCode.Object;
		}

		public virtual object ToType(Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException("Cannot convert " + GetType() + " to " + conversionType);
		}

		public virtual DateTime ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException("Cannot convert " + GetType() + " to DateTime");
		}

		public virtual bool ToBoolean(IFormatProvider provider) { throw Fail("Boolean"); }
		public virtual byte ToByte(IFormatProvider provider) { throw Fail("Byte"); }
		public virtual char ToChar(IFormatProvider provider) { throw Fail("Char"); }
		public virtual decimal ToDecimal(IFormatProvider provider) { throw Fail("Decimal"); }
		public virtual double ToDouble(IFormatProvider provider) { throw Fail("Double"); }
		public virtual short ToInt16(IFormatProvider provider) { throw Fail("Int16"); }
		public virtual int ToInt32(IFormatProvider provider) { throw Fail("Int32"); }
		public virtual long ToInt64(IFormatProvider provider) { throw Fail("Int64"); }
		public virtual sbyte ToSByte(IFormatProvider provider) { throw Fail("SByte"); }
		public virtual float ToSingle(IFormatProvider provider) { throw Fail("Single"); }
		public virtual string ToString(IFormatProvider provider) { throw Fail("String"); }
		public virtual ushort ToUInt16(IFormatProvider provider) { throw Fail("UInt16"); }
		public virtual uint ToUInt32(IFormatProvider provider) { throw Fail("UInt32"); }
		public virtual ulong ToUInt64(IFormatProvider provider) { throw Fail("UInt64"); }

		private InvalidCastException Fail(string _target)
		{
			return new InvalidCastException("Cannot convert " + GetType().Name + " to " + _target);
		}

		/// <summary>
		/// Only bool, float, double, int, long and string convert implicitly here; TinyJSON also
		/// converts implicitly to its other numeric types, so those need Convert or ToType calls
		/// here.
		/// </summary>
		public static implicit operator bool(Variant variant)
		{
			return variant.ToBoolean(FormatProvider);
		}

		public static implicit operator float(Variant variant)
		{
			return variant.ToSingle(FormatProvider);
		}

		public static implicit operator double(Variant variant)
		{
			return variant.ToDouble(FormatProvider);
		}

		public static implicit operator int(Variant variant)
		{
			return variant.ToInt32(FormatProvider);
		}

		public static implicit operator long(Variant variant)
		{
			return variant.ToInt64(FormatProvider);
		}

		/// <summary>A JSON null (a null Variant) reads as a null string.</summary>
		public static implicit operator string(Variant variant)
		{
			return variant == null ? null : variant.ToString(FormatProvider);
		}
	}
}
