/*
 * Builds an extra-moves-end context from a JSON object whose required "moves_percent" number
 * becomes the effect's percentage. Without that key the gap is logged and null is returned;
 * otherwise the shared odds and mode settings are applied too.
 */
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;

namespace ZENLALIA.Perks
{
	public class ContextParserExtraMovesEnd : IContextParser
	{
		public ContextParserExtraMovesEnd ()
		{
		}

		public string GetAssociatedTrait ()
		{
			return "extra-moves-end";
		}

		public AbstractResourceContextInfo ParseContext (Variant _context, string _resourceID = null)
		{
			ProxyObject data = _context as ProxyObject;

			if (!data.HasKey ("moves_percent")) {
				ContextHelper.LogMissingField ("moves_percent", GetAssociatedTrait ());
				return null;
			}
			float extraPercent = data ["moves_percent"] as ProxyNumber;

            return ContextHelper.CheckAddCommon(new ExtraMovesEndContext (extraPercent), data);
		}
	}
}
