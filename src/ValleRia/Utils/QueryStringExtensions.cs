using System;
using System.Collections.Generic;
using System.Text;

namespace ValleRia.Utils
{
    /// <summary>
    /// Writes a dictionary as a URL query string.
    /// </summary>
    public static class QueryStringExtensions
    {
        /// <summary>
        /// "key=value&amp;key=value", keys and values escaped as URI data; an empty dictionary gives
        /// an empty string.
        /// </summary>
        public static string ToQueryString(this IDictionary<string, string> _params)
        {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> param in _params)
            {
                if (builder.Length > 0)
                {
                    builder.Append('&');
                }
                builder.Append(Uri.EscapeDataString(param.Key));
                builder.Append('=');
                builder.Append(Uri.EscapeDataString(param.Value));
            }
            return builder.ToString();
        }
    }
}
