// Stand-in for the TinyJSON library: a JSON number, converted on request to the type the caller asks for.
using System;

namespace TinyJSON
{
	public sealed class ProxyNumber : Variant
	{
		private readonly IConvertible value;

		public ProxyNumber(IConvertible value)
		{
			this.value = value;
		}

		public override TypeCode GetTypeCode() { return value.GetTypeCode(); }
		public override object ToType(Type conversionType, IFormatProvider provider) { return value.ToType(conversionType, provider); }
		public override bool ToBoolean(IFormatProvider provider) { return value.ToBoolean(provider); }
		public override byte ToByte(IFormatProvider provider) { return value.ToByte(provider); }
		public override char ToChar(IFormatProvider provider) { return value.ToChar(provider); }
		public override decimal ToDecimal(IFormatProvider provider) { return value.ToDecimal(provider); }
		public override double ToDouble(IFormatProvider provider) { return value.ToDouble(provider); }
		public override short ToInt16(IFormatProvider provider) { return value.ToInt16(provider); }
		public override int ToInt32(IFormatProvider provider) { return value.ToInt32(provider); }
		public override long ToInt64(IFormatProvider provider) { return value.ToInt64(provider); }
		public override sbyte ToSByte(IFormatProvider provider) { return value.ToSByte(provider); }
		public override float ToSingle(IFormatProvider provider) { return value.ToSingle(provider); }
		public override string ToString(IFormatProvider provider) { return value.ToString(provider); }
		public override ushort ToUInt16(IFormatProvider provider) { return value.ToUInt16(provider); }
		public override uint ToUInt32(IFormatProvider provider) { return value.ToUInt32(provider); }
		public override ulong ToUInt64(IFormatProvider provider) { return value.ToUInt64(provider); }

		public override string ToString()
		{
			return value.ToString(FormatProvider);
		}
	}
}
