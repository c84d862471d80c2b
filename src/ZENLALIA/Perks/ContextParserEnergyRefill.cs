/*
 * Builds an energy refill context from a JSON object that must hold "energy_units", the key
 * EnergyRefillContext also serializes. A missing key is logged and gives null; otherwise the
 * shared odds and mode settings are added.
 */
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;

namespace ZENLALIA.Perks
{
	public class ContextParserEnergyRefill : IContextParser
	{
		public ContextParserEnergyRefill ()
		{
		}

		public string GetAssociatedTrait ()
		{
			return "energy-refill-best-score";
		}

		public AbstractResourceContextInfo ParseContext (Variant _context, string _resourceID = null)
		{
			ProxyObject data = _context as ProxyObject;

			if (!data.HasKey ("energy_units")) {
				ContextHelper.LogMissingField ("energy_units", GetAssociatedTrait ());
				return null;
			}
			int energyUnits = data ["energy_units"] as ProxyNumber;

			return ContextHelper.CheckAddCommon(new EnergyRefillContext (energyUnits), data);
		}
	}
}
