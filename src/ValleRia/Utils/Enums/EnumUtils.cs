/*
 * Static helpers that read an enum's declared values and step through them, wrapping from the last
 * value back to the first.
 */
using System.Linq;

namespace ValleRia.Utils.Enums
{
	public static class EnumUtils
	{
		public static T[] GetValues<T>()
		{
			return (T[])System.Enum.GetValues(typeof(T));
		}

		public static T FirstValue<T>()
		{
			return GetValues<T>().ToArray()[0];
		}
		public static T LastValue<T>()
		{
			var values = GetValues<T>();
			return values[values.Count() - 1];
		}
		public static T NextValue<T>(T _value)
		{
			var values = GetValues<T>().ToList();
			// A value that is not found gives index 0, the first value.
			int index = values.IndexOf(_value) + 1;
			if (index > (values.Count - 1))
			{
				index = 0;
			}
			return values[index];
		}
	}
}
