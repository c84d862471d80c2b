namespace ValleRia.AssetManagement.VersionControl
{
	/// <summary>
	/// The bundle version of the Android build, as the engine gives it.
	/// </summary>
	public static class AppVersionAndroid
	{
		public static string VERSION
		{
			get { return UnityEngine.Application.version; }
		}
	}
}
