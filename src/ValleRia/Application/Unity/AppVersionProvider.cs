using ValleRia.AssetManagement.VersionControl;

namespace ValleRia.Application.Unity
{
	/// <summary>
	/// Provides version info about the application from Unity.
	/// </summary>
	public class AppVersionProvider : IVersionProvider
	{
		//===============================
		// IVersionProvider
		//===============================

		public AppVersionProvider()
		{
		}
			
		/// <summary>
		/// Returns the bundle version of the app.
		/// </summary>
		public string GetBundleVersion()
		{
			// The version always comes from AppVersionAndroid.VERSION, on whatever platform the
			// app runs.
			return AppVersionAndroid.VERSION;
		}
	}
}
