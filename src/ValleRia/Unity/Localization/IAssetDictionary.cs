/*
 * Adds, removes and looks up LocalizedAsset entries by ID string.
 */
using ValleRia.Localization;

namespace ValleRia.Unity.Localization
{
	public interface IAssetDictionary
	{
		void AddAsset(LocalizedAsset _asset);
		void RemoveAsset(string _id);
		LocalizedAsset GetAsset(string _id);
	}
}
