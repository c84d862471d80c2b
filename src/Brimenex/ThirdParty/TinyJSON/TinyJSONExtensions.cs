/*
 * Extension helpers for TinyJSON values that the response parsers rely on. HasKey and GetValue
 * find a key by scanning the object's entries, with GetValue returning null for a missing key.
 * Convert turns a value's text into an int, a float or a string.
 */
using System;
using System.Globalization;

using TinyJSON;
using ValleRia.Utils.String;

namespace Brimenex.ThirdParty.TinyJSON
{
    public static class TinyJSONExtensions
    {
        /// <summary>
        /// A linear scan with ordinal, case-sensitive comparison, so "Status" does not match
        /// "status".
        /// </summary>
        public static bool HasKey(this ProxyObject _object, string _key)
        {
            foreach(var entry in _object)
            {
                string key = entry.Key;
                if(key == _key) { return true; }
            }

            return false;
        }

        /// <summary>
        /// The null result for a missing key is what the parsers' null checks and the leaderboard
        /// parser's try/catch depend on.
        /// </summary>
        public static Variant GetValue(this ProxyObject _object, string _key)
        {
            foreach(var entry in _object)
            {
                string key = entry.Key;
                if(key == _key) { return entry.Value; }
            }

            return null;
        }

        public static object Convert(this Variant _variant)
        {
            // The value is first taken as text, and that text alone decides the returned type.
            string value = (string)_variant;
            switch(value.GetNumberType())
            {
                // Text classed as INT becomes an int, and DECIMAL becomes a float read with the
                // invariant culture so '.' is the separator. For example "7" gives 7 and "2.5"
                // gives 2.5f when classified so; other text is returned as a string.
                case NumberType.INT: return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case NumberType.DECIMAL: return System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
                default: return (string)_variant;
            }
        }
    }
}
