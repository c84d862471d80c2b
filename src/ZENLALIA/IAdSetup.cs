/*
 * Exposes every configured ad placement and ad network manager as enumerables, for ad setup code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ValleRia.Ads;

namespace ZENLALIA
{

	public interface IAdSetup
	{
		IEnumerable<AdPlacement> AllPlacements { get; }
		IEnumerable<AbstractAdNetworkMgr> AllManagers { get; }
	}
}
