namespace Brimenex.Core
{
	/// <summary>
	/// One known bundle version of the app: its version string and its index in the version history.
	/// </summary>
	public class TrackedBundleVersionInfo
	{
		public string version;
		public int index;

		public TrackedBundleVersionInfo(string _version, int _index)
		{
			version = _version;
			index = _index;
		}
	}
}
