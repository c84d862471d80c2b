/*
 * Parses a buyable resource's context. The JSON object's cost, worth and requirements entries are
 * each turned into a resource collection by the shared base-class helper and packed into a
 * BuyableContext.
 */
using TinyJSON;

using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
	public class ContextParserBuyableJSON : ResourceCollectionParserJSON
	{
		public ContextParserBuyableJSON()
		{
		}

		public override string GetAssociatedTrait()
		{
			return ContextConsts.kTraitBuyable;
		}

		public override AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
		{
			ProxyObject context = _context as ProxyObject;

			BuyableContext buyable = new BuyableContext(
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_cost),
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_worth),
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_requirements)
			);

			return buyable;
		}
	}
}
