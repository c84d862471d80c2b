using ValleRia.IO;

namespace Brimenex.Core
{
	/// <summary>
	/// Where Luminus keeps its files under the writable path of the app: in its own folder there.
	/// </summary>
	public static class Paths
	{
		private const string kLuminusFolder = "lum";
		private const string kProfileFolder = "profile";
		private const string kAuthFile = "auth.json";
		private const string kPersistentStorageFolder = "storage";

		/// <summary>
		/// The folder of the per-profile data (cache, stored offline commands).
		/// </summary>
		public static string GetProfilePath(string _writablePath)
		{
			return PathUtils.Combine(_writablePath, kLuminusFolder, kProfileFolder);
		}

		/// <summary>
		/// The file that keeps the auth methods the user activated.
		/// </summary>
		public static string GetAuthPath(string _writablePath)
		{
			return PathUtils.Combine(_writablePath, kLuminusFolder, kAuthFile);
		}

		/// <summary>
		/// The folder of the key/value storage that outlives user switches (e.g. the last user token).
		/// </summary>
		public static string GetPersistentStoragePath(string _writablePath)
		{
			return PathUtils.Combine(_writablePath, kLuminusFolder, kPersistentStorageFolder);
		}
	}
}
