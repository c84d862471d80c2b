namespace Brimenex.Core
{
	/// <summary>
	/// One known bundle version of the app: its version string.
	/// </summary>
	public class TrackedBundleVersionInfo
	{
		public string version;

		public TrackedBundleVersionInfo(string _version, int _index)
		{
			version = _version;
		}
	}
}
