/*
 * Selector scope: Global, which is 0 and so the default, or Custom.
 */
namespace ValleRia.Unity.Localization
{
	public enum UIAssetSelectorType
	{
		Global = 0,
		Custom
	}
}
