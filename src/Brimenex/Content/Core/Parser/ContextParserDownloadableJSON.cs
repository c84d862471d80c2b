/*
 * Context parser bound to the downloadable trait, taking the context as an untyped object rather
 * than a TinyJSON Variant.
 */
using TinyJSON;

using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
	public class ContextParserDownloadableJSON : IContextParserJSON
	{
		public ContextParserDownloadableJSON()
		{
		}

		public string getAssociatedTrait()
		{
			return ContextConsts.kTraitDownloadable;
		}

		public AbstractResourceContextInfo parseContext( object _context, string _resourceID ) {
			return null;
		}
	}
}
