/*
 * Localized asset kinds: font, image and sound, with Font as 0.
 */
namespace ValleRia.Unity.Localization
{
	public enum AssetType
	{
		Font,
		Image,
		Sound
	}
}
