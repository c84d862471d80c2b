/*
 * Builds a time-extension-end context from a JSON object, reading the required "time_bonus" as a
 * number of seconds. A missing key is logged and gives null; otherwise the shared odds and mode
 * settings are applied.
 */
using System;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;

namespace ZENLALIA.Perks
{
    public class ContextParserTimeExtensionEnd : IContextParser
	{
        public ContextParserTimeExtensionEnd()
        {
        }

        public string GetAssociatedTrait()
        {
            return "time-extension-end";
        }

        public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
        {
            ProxyObject data = _context as ProxyObject;

            if (!data.HasKey("time_bonus"))
            {
                ContextHelper.LogMissingField("time_bonus", GetAssociatedTrait());
                return null;
            }
            // Fractions are kept here, but the context serializes whole seconds, so 2.5 is written
            // back as 2.
            TimeSpan timeBonus = TimeSpan.FromSeconds(data["time_bonus"] as ProxyNumber);

            return ContextHelper.CheckAddCommon(new TimeExtensionEndContext(timeBonus), data);
        }
    }
}
