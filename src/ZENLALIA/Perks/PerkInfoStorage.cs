/*
 * Perk collection keyed by string ID, adding nothing to its base class.
 */
using ValleRia.Collections;
using ValleRia.Logging;
using ValleRia.Utils;
using UnityEngine;

namespace ZENLALIA.Perks
{
	public class PerkInfoStorage : CollectionByStringID<Perk>, IPerkInfoStorage
	{
		public PerkInfoStorage()
		{
		}
	}
}
