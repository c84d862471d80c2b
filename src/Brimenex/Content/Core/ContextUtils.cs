/*
 * Flattens a resource collection into a map from each snip's name to its count, the form every
 * context here serializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;

namespace Brimenex.Content.Core
{
    public static class ContextUtils
    {
        public static Dictionary<string, int> GetSerializedResourceCollection(ResourceCollection _collection)
        {
            // ToDictionary throws if two snips share a name.
            return _collection.AllResources().ToDictionary(snip => snip.Name, snip => snip.Count);
        }
    }
}
