// Stand-in for the TinyJSON library: reads and writes JSON text through Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TinyJSON
{
	public static class JSON
	{
		/// <summary>Parses JSON text into Variants; a JSON null, or text holding no value at all, gives null.</summary>
		public static Variant Load(string json)
		{
			// Null or blank text gives null here, whereas TinyJSON's Load throws
			// ArgumentNullException for null.
			if(string.IsNullOrWhiteSpace(json)) { return null; }

			using(var reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				JToken token = JToken.ReadFrom(reader);
				return FromToken(token);
			}
		}

		public static string Dump(object data, bool prettyPrint = false)
		{
			JToken token = data as Variant != null ? ToToken((Variant)data) : (data == null ? JValue.CreateNull() : JToken.FromObject(data));
			return token.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
		}

		private static Variant FromToken(JToken _token)
		{
			switch(_token.Type)
			{
				case JTokenType.Object:
					var obj = new ProxyObject();
					foreach(JProperty property in ((JObject)_token).Properties())
					{
						obj[property.Name] = FromToken(property.Value);
					}
					return obj;
				case JTokenType.Array:
					var array = new ProxyArray();
					foreach(JToken item in (JArray)_token)
					{
						array.Add(FromToken(item));
					}
					return array;
				case JTokenType.Integer:
					object integer = ((JValue)_token).Value;
					if(integer is BigInteger) { return new ProxyNumber((double)(BigInteger)integer); }
					return new ProxyNumber((IConvertible)integer);
				case JTokenType.Float:
					return new ProxyNumber((IConvertible)((JValue)_token).Value);
				case JTokenType.Boolean:
					return new ProxyBoolean((bool)_token);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return new ProxyString(Convert.ToString(((JValue)_token).Value, CultureInfo.InvariantCulture));
			}
		}

		private static JToken ToToken(Variant _variant)
		{
			if(_variant == null) { return JValue.CreateNull(); }

			var obj = _variant as ProxyObject;
			if(obj != null)
			{
				var jobj = new JObject();
				foreach(var entry in obj)
				{
					jobj[entry.Key] = ToToken(entry.Value);
				}
				return jobj;
			}

			var array = _variant as ProxyArray;
			if(array != null)
			{
				var jarray = new JArray();
				foreach(Variant item in array)
				{
					jarray.Add(ToToken(item));
				}
				return jarray;
			}

			if(_variant is ProxyBoolean) { return new JValue((bool)_variant); }
			if(_variant is ProxyNumber)
			{
				if(_variant.GetTypeCode() == TypeCode.Int64) { return new JValue((long)_variant); }
				return new JValue((double)_variant);
			}
			return new JValue((string)_variant);
		}
	}
}
