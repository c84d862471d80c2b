/*
 * Builds an LString from a JSON object by handing each key and the string form of its value to
 * AddTranslation.
 */
using System.Collections.Generic;
using Brimenex.Servercomm.Json;
using Brimenex.ThirdParty.TinyJSON;
using TinyJSON;

namespace Brimenex.Content.Core.Parser
{
    public class LocalisedStringMetaParser : AbstractMetaParser
    {
        public LocalisedStringMetaParser(List<string> _metaIds)
            : base(_metaIds)
            {
                
            }

        public override object ParseMeta(Variant _jsonObj)
        {
            LString result = new LString();
            // The input is expected to be a JSON object; every entry becomes one AddTranslation
            // call, with no filtering of keys or values.
            foreach (KeyValuePair<string, Variant> kvp in (_jsonObj as ProxyObject))
            {
                result.AddTranslation(kvp.Key, kvp.Value.ToString());
            }

            return result;
        }
    }
}
