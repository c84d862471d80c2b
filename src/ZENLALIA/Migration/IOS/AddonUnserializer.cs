using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA.Migration.IOS
{
	public class AddonUnserializer
	{
		public const string kSprocketTokenID = "tokens";
		public const string kAddonsSpent = "sw_addons_spent";
		public const string kAddonsEarned = "player_earned";

		public AddonUnserializer()
		{
		}

		/// <summary>
		/// Convert "addon1:1.0,addon2:1.2,addon3:2.2" -> ["addon1", "addon2", "addon3"]
		/// </summary>
		/// <param name="_serializedAddons">Serialized addons.</param>
		public List<string> UnserializeInstalledAddons(string _serializedAddons)
		{
			var pureAddonStrings = new List<string>();
			var perAddonStrings = _serializedAddons.Split(',');
			foreach (var addonString in perAddonStrings)
			{
				var addonComponents = addonString.Split(':');
				if (addonComponents.Length == 0)
				{
					continue;
				}

				pureAddonStrings.Add(addonComponents[0]);
			}

			return pureAddonStrings;
		}

		/// <summary>
		/// Separate resource and their counts from this: "sw_addons_spent|sw_addons_earned|player_spent" and 
		/// "tokens:0|tokens:1400|tokens:50|tokens:50" respectively.
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_serializedKeys">Serialized keys.</param>
		/// <param name="_serializedValues">Serialized values.</param>
		public ResCollection UnserializeResources(string _serializedKeys, string _serializedValues)
		{
			var rc = new ResCollection();
			if (string.IsNullOrEmpty(_serializedKeys) || string.IsNullOrEmpty(_serializedValues))
			{
				return rc;
			}

			var listKeys = new List<string>(_serializedKeys.Split('|'));
			var listValues = new List<string>(_serializedValues.Split('|'));

			var indexAddonSpent = listKeys.IndexOf(kAddonsSpent);
			var indexAddonEarned = listKeys.IndexOf(kAddonsEarned);

			// A missing key, or fewer values than keys, returns an empty collection and so zero
			// tokens.
			if (indexAddonSpent < 0 || indexAddonSpent >= listValues.Count)
			{
				return rc;
			}
			if (indexAddonEarned < 0 || indexAddonEarned >= listValues.Count)
			{
				return rc;
			}

			var addonSpents = listValues[indexAddonSpent];
			var addonEarneds = listValues[indexAddonEarned];

			// An empty value slot, as in "|tokens:0|", reads as a zero count.
			var addonSpentsPer = new List<string>(addonSpents.Split(','));
			foreach (var addonSpent in addonSpentsPer)
			{
				rc.Add(ResSnip.Unserialize(addonSpent));
			}

			var addonEarnedPer = new List<string>(addonEarneds.Split(','));
			foreach (var addonEarned in addonEarnedPer)
			{
				rc.Add(ResSnip.Unserialize(addonEarned));
			}

			return rc;
		}


	}

	/// <summary>
	/// A snip of resources. Not related to resource containers.
	/// </summary>
	public class ResSnip
	{
		public string Name;
		public int Count;
		
		public ResSnip(string _name, int _count)
		{
			Name = _name;
			Count = _count;
		}

		public ResSnip(ResSnip _snip)
			: this(_snip.Name, _snip.Count)
		{
		}

		/// <summary>
		/// Counts only merge for the same name; a different name is ignored silently.
		/// </summary>
		public void Add(ResSnip _snip)
		{
			if (Name == _snip.Name)
			{
				Count += _snip.Count;
			}
		}
		/// <summary>
		/// Serialized = name:count
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="_serialized">Serialized.</param>
		public static ResSnip Unserialize(string _serialized)
		{
			var parts = _serialized.Split(':');
			var snip = new ResSnip(parts[0], parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0);
			return snip;
		}
	}

	/// <summary>
	/// A collection of resource snips. Not a Resource collection! items in here have to be valid resources names
	/// </summary>
	public class ResCollection
	{
		private IDictionary<string, ResSnip> m_snips;
		
		public ResCollection()
		{
			m_snips = new Dictionary<string, ResSnip>();
		}

		/// <summary>
		/// Only add the correct count value.
		/// </summary>
		/// <param name="_snip">Snip.</param>
		public void Add(ResSnip _snip)
		{
			if (_snip == null)
			{
				return;
			}

			var snip = Get(_snip.Name);

			if (snip == null)
			{
				snip = new ResSnip(_snip.Name, 0);
			}

			snip.Add(_snip);
			m_snips[snip.Name] = snip;
		}

		public ResSnip Get(string _name)
		{
			ResSnip snip;
			if (!m_snips.TryGetValue(_name, out snip))
			{
				return null;
			}
			else
			{
				return snip;
			}
		}

		public int GetCount(string _name)
		{
			var snip = Get(_name);
			if (snip == null)
			{
				return 0;
			}
			else
			{
				return snip.Count;
			}
		}
	}
}
