/*
 * Parses a valuable resource's context into a ValuableContext holding worth and requirements
 * resource collections. Each is built by the base-class helper from the JSON entry of that name.
 */
using TinyJSON;

using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
	public class ContextParserValuableJSON : ResourceCollectionParserJSON
	{
		public ContextParserValuableJSON()
		{
		}

		public override string GetAssociatedTrait()
		{
			return ContextConsts.kTraitValuable;
		}

		public override AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
		{

			ProxyObject context = _context as ProxyObject;

			return new ValuableContext(
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_worth),
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_requirements)
			);
		}
	}
}
