/*
 * Parses a meta value given as a JSON object into a string-to-string dictionary, keeping each key
 * and the string form of its value.
 */
using System.Collections.Generic;
using Brimenex.Servercomm.Json;
using Brimenex.ThirdParty.TinyJSON;
using TinyJSON;

namespace Brimenex.Content.Core.Parser
{
    public class DictionaryMetaParser : AbstractMetaParser
    {
        public DictionaryMetaParser(List<string> _metaIds)
            : base(_metaIds)
            {
                
            }

        public override object ParseMeta(Variant _jsonObj)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // The input is expected to be a JSON object; nested objects or arrays are stored as
            // their ToString text and are not flattened.
            foreach (KeyValuePair<string, Variant> kvp in (_jsonObj as ProxyObject))
            {
                result.Add(kvp.Key, kvp.Value.ToString());
            }

            return result;
        }
    }
}
