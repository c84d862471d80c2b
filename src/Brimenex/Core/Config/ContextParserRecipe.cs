/*
 * Stores a ready ContextParserMgr built from four JSON context parsers when the recipe is
 * constructed, so every lookup of ContextParserKey gets that one instance.
 */
using Brimenex.Content.Core.Parser;
using Brimenex.Servercomm.Json;

namespace Brimenex.Core.Config
{
	public class ContextParserRecipe : AbstractConfigRecipe
	{
		public const string ContextParserKey = "context_parser";
		
		public ContextParserRecipe() : base()
		{
			m_container[ContextParserKey] = new ContextParserMgr(
				new ContextParserBuyableJSON(),
				new ContextParserIAPJSON(),
				new ContextParserValuableJSON(),
				new ContextParserExpiringAccessJSON()
			);
		}
	}
}
