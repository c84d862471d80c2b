/*
 * Turns JSON objects that map resource names to counts into ResourceCollection values, and returns
 * an empty collection instead of failing when a key is absent.
 */
using System.Collections.Generic;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
    public static class ContextParsingUtils
    {
        public static ResourceCollection ParseResourceCollection(ProxyObject _context, string _key)
        {
            if (_context.HasKey(_key))
            {
                return ParseResourceCollection(_context[_key]);
            }

            return new ResourceCollection();
        }

        public static ResourceCollection ParseResourceCollection(Variant _resourceCollection)
        {
            ResourceCollection worth = new ResourceCollection();
            // Any value that is not a JSON object, such as an array or a number, also yields an
            // empty collection.
            if (_resourceCollection is ProxyObject resourceCounts)
            {
                foreach (KeyValuePair<string, Variant> kvp in resourceCounts)
                {
                    // {"coins": 5, "gems": 2}, for example, sets coins to 5 and gems to 2; each
                    // count goes through Variant's explicit int conversion.
                    worth.SetResourceCount(kvp.Key, (int)kvp.Value);
                }
            }

            return worth;
        }
    }
}
