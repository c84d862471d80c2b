using UnityEngine;

namespace ValleRia.Unity.Localization
{
	/// <summary>
	/// Picks a Unity asset for a language.
	/// </summary>
	public interface IAssetSelector
	{
		// Gets asset matching the given _lang, based on the selection strategy.
		T GetAsset<T>( string _lang ) where T : Object;
	}
}
