/*
 * Parses an in-app-purchase context. The iap_id entry becomes the product id string, and worth and
 * requirements become resource collections through the base-class helper. Unlike the buyable
 * parser, it reads no cost.
 */
using TinyJSON;

using Brimenex.Resources;

namespace Brimenex.Content.Core.Parser
{
	public class ContextParserIAPJSON : ResourceCollectionParserJSON
	{
		public ContextParserIAPJSON()
		{
		}

		public override string GetAssociatedTrait()
		{
			return ContextConsts.kTraitIAP;
		}

		public override AbstractResourceContextInfo ParseContext(Variant _context, string _resourceId = null)
		{

			ProxyObject context = _context as ProxyObject;

			IAPContext iap = new IAPContext(
				context[ContextInfoConsts.kContextNodeIAP_iapID].ToString(),
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_worth),
				ParseResourceCollection(context, ContextInfoConsts.kContextNode_requirements)
			);

			return iap;
		}
	}
}
