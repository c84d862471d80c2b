/*
 * Builds a mistake-save context from a JSON object that must hold both "insanity_modes" and
 * "affected_mistake_type". If either is missing, that is logged and the result is null. The shared
 * odds and mode settings are applied after the context is created.
 */
using System;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;

namespace ZENLALIA.Perks
{
	public class ContextParserMistakeSave : Brimenex.Servercomm.Json.IContextParser
	{
		public ContextParserMistakeSave ()
		{
		}

		public string GetAssociatedTrait()
		{
			return "mistake-save";
		}

		public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
		{
			ProxyObject data = _context as ProxyObject;

			// get game modes
			if (!data.HasKey("insanity_modes"))
			{
				ContextHelper.LogMissingField("insanity_modes", GetAssociatedTrait());
				return null;
			}

			if (!data.HasKey("affected_mistake_type"))
			{
				ContextHelper.LogMissingField("affected_mistake_type", GetAssociatedTrait());
				return null;
			}
			var gameModes = PerkUtils.ParseMistakeSaveGameModes(data["insanity_modes"].ToString());
			MistakeSaveType type = PerkUtils.GetMistakeSaveType(data["affected_mistake_type"].ToString());

			// Only the PLAYER_REGULAR type reads a "total_mistakes" value; every other type keeps
			// Int32.MaxValue.
			int totalMistakes = Int32.MaxValue;
			if (type == MistakeSaveType.PLAYER_REGULAR)
			{
				totalMistakes = data["total_mistakes"];
			}

			return ContextHelper.CheckAddCommon(new MistakeSaveContext(gameModes, type, totalMistakes), data);
        }
    }
}
