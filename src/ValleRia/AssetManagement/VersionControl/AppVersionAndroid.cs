namespace ValleRia.AssetManagement.VersionControl
{
	/// <summary>
	/// The bundle version of the Android build (the current one of TrackedBundleVersion).
	/// </summary>
	public static class AppVersionAndroid
	{
		public const string VERSION = "0.9.8.6";
	}
}
