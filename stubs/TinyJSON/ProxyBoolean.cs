// Stand-in for the TinyJSON library: a JSON true or false.
using System;

namespace TinyJSON
{
	public sealed class ProxyBoolean : Variant
	{
		private readonly bool value;

		public ProxyBoolean(bool value)
		{
			this.value = value;
		}

		public override TypeCode GetTypeCode() { return TypeCode.Boolean; }
		public override bool ToBoolean(IFormatProvider provider) { return value; }
		public override string ToString(IFormatProvider provider) { return value ? "true" : "false"; }

		public override string ToString()
		{
			return value ? "true" : "false";
		}
	}
}
