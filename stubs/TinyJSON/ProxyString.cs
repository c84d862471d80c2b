// Stand-in for the TinyJSON library: a JSON string, converted on request (numbers and booleans parsed from its text).
using System;

namespace TinyJSON
{
	public sealed class ProxyString : Variant
	{
		private readonly string value;

		public ProxyString(string value)
		{
			this.value = value;
		}

		public override TypeCode GetTypeCode() { return TypeCode.String; }
		public override object ToType(Type conversionType, IFormatProvider provider) { return ((IConvertible)value).ToType(conversionType, provider); }
		public override bool ToBoolean(IFormatProvider provider) { return ((IConvertible)value).ToBoolean(provider); }
		public override byte ToByte(IFormatProvider provider) { return ((IConvertible)value).ToByte(provider); }
		public override char ToChar(IFormatProvider provider) { return ((IConvertible)value).ToChar(provider); }
		public override decimal ToDecimal(IFormatProvider provider) { return ((IConvertible)value).ToDecimal(provider); }
		public override double ToDouble(IFormatProvider provider) { return ((IConvertible)value).ToDouble(provider); }
		public override short ToInt16(IFormatProvider provider) { return ((IConvertible)value).ToInt16(provider); }
		public override int ToInt32(IFormatProvider provider) { return ((IConvertible)value).ToInt32(provider); }
		public override long ToInt64(IFormatProvider provider) { return ((IConvertible)value).ToInt64(provider); }
		public override sbyte ToSByte(IFormatProvider provider) { return ((IConvertible)value).ToSByte(provider); }
		public override float ToSingle(IFormatProvider provider) { return ((IConvertible)value).ToSingle(provider); }
		public override string ToString(IFormatProvider provider) { return value; }
		public override ushort ToUInt16(IFormatProvider provider) { return ((IConvertible)value).ToUInt16(provider); }
		public override uint ToUInt32(IFormatProvider provider) { return ((IConvertible)value).ToUInt32(provider); }
		public override ulong ToUInt64(IFormatProvider provider) { return ((IConvertible)value).ToUInt64(provider); }

		public override string ToString()
		{
			return value;
		}
	}
}
