/*
 * Builds path providers and a migration manager for file-based command storage. Both path helpers
 * place the folder under the profile path of the given root, so a fixed provider and a token-based
 * provider for the same arguments share one base directory.
 */
using ValleRia.IO;
using Brimenex.Synchronization;
using ValleRia.Events;
using Brimenex.Events;

namespace Brimenex.Core.Config
{
	public static class SynchronizerHelper
	{
		public static TokenBasedPathProvider GetTokenBasedPathProvider (string _rootPath, string _baseFolder, IUserTokenProvider _tokenProvider)
		{
			return new TokenBasedPathProvider (GetProfilePath (_rootPath, _baseFolder), _tokenProvider);
		}

		public static IPathProvider GetFixedPathProvider (string _rootPath, string _baseFolder)
		{
			return new FixedPathProvider (GetProfilePath (_rootPath, _baseFolder));
		}

		/// <summary>
		/// Joins the base folder onto the profile path that Paths derives from the root. For
		/// example, root R with folder "command_storage" gives the profile path of R followed by
		/// "command_storage".
		/// </summary>
		static string GetProfilePath (string _rootPath, string _baseFolder)
		{
			return PathUtils.Combine (Paths.GetProfilePath (_rootPath), _baseFolder);
		}

		public static FileBasedCommandStorageMigrationMgr CreateMigrationMgr (IEventDispatcher _dispatcher, IPathProvider _currentPathProvider, IPathProvider _defaultPathProvider, IUserTokenProvider _tokenProvider)
		{			
			return new FileBasedCommandStorageMigrationMgr (_dispatcher, _currentPathProvider, _defaultPathProvider, _tokenProvider);
		}
	}
}
