/*
 * Builds a time-extension-start context from a JSON object. "time_bonus" is required and read as
 * seconds; a missing key is logged and returns null, and the shared odds and mode settings are
 * applied afterwards.
 */
using System;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;

namespace ZENLALIA.Perks
{
    public class ContextParserTimeExtensionStart : IContextParser
	{
        public ContextParserTimeExtensionStart()
        {
        }

        public string GetAssociatedTrait()
        {
            return "time-extension-start";
        }

        public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
        {
            ProxyObject data = _context as ProxyObject;

            if (!data.HasKey("time_bonus"))
            {
                ContextHelper.LogMissingField("time_bonus", GetAssociatedTrait());
                return null;
            }
            // A value of 10 gives a ten-second TimeSpan; serialization later truncates to whole
            // seconds, so fractional values do not survive a round trip.
            TimeSpan timeBonus = TimeSpan.FromSeconds(data["time_bonus"] as ProxyNumber);

            return ContextHelper.CheckAddCommon(new TimeExtensionStartContext(timeBonus), data);
        }
    }
}
