/*
 * Base for JSON context parsers: each subclass names the trait it handles and builds the matching
 * context from a Variant.
 */
using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;
using Brimenex.ThirdParty.TinyJSON;
using TinyJSON;
using ValleRia.Utils.Date;

namespace Brimenex.Content.Core.Parser
{
    public abstract class ResourceCollectionParserJSON : IContextParser
    {
        public abstract string GetAssociatedTrait();
        
        public abstract AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null);

        /// <summary>
        /// Delegates to ContextParsingUtils, so an absent key gives an empty collection rather than
        /// an error.
        /// </summary>
        protected ResourceCollection ParseResourceCollection(ProxyObject _context, string _key)
        {
            return ContextParsingUtils.ParseResourceCollection(_context, _key);
        }
    }
}
