using System.IO;
using System.Linq;
using System.Collections.Generic;

using Brimenex.Core;
using Brimenex.Events;
using Brimenex.GameMetrics;

using ValleRia.IO;
using ValleRia.Logging;
using ValleRia.Utils.String;
using ValleRia.Events;
using ValleRia.Collections;

using File = ValleRia.StlAbstraction.File;
using Directory = ValleRia.StlAbstraction.Directory;

namespace Brimenex.Synchronization
{
    /// <summary>
    /// Manages the migration of file based command storages.
    /// </summary>
    public class FileBasedCommandStorageMigrationMgr : IEventReceiver
    {
        //
        // MEMBERS
        //
        private IPathProvider m_currentPathProvider;
        /// <summary>
        /// Files are moved out of this folder when the first token arrives.
        /// </summary>
        private IPathProvider m_defaultPathProvider;
        private string m_previousToken;
        
        /// <param name="_currentPathProvider">token-based path provider.</param>
        /// <param name="_defaultPathProvider">default path provider. Used to check for existing commands from previous instances.</param>
        /// <param name="_tokenProvider">Used for querying default token.</param>
        public FileBasedCommandStorageMigrationMgr(IEventDispatcher _dispatcher, IPathProvider _currentPathProvider, IPathProvider _defaultPathProvider, IUserTokenProvider _tokenProvider)
        {
            m_currentPathProvider = _currentPathProvider;
            m_defaultPathProvider = _defaultPathProvider;
            m_previousToken = _tokenProvider.UserToken;
            // It registers with priority int.MaxValue so the move can run before other listeners
            // react to the same token event.
            _dispatcher.AddListener(this, int.MaxValue);
        }

        private void HandleNewToken(UserTokenApplied _event)
        {
            // Only the first token after having none triggers a move, and later token changes
            // never migrate again.
            if(ShouldMigrate(m_previousToken, _event.Token.UniqueId))
            {
                MigrateCommands();
                // The token is recorded only after a migration, and since migration happens only
                // from an empty token, each instance migrates at most once.
                m_previousToken = _event.Token.UniqueId;
            }
            else
            { Logger.Debug("No migration will take place in the command storage"); }
        }

        private void MigrateCommands()
        {
            // The target folder must exist for File.Move to succeed.
            Directory.CreateDirectory(m_currentPathProvider.Path);
            
            IEnumerable<string> commandFiles = GetCommandFiles();
            // ToList forces one enumeration for the log, and the loop then enumerates the
            // directory a second time.
            Logger.Debug("Migrating commands from " + m_defaultPathProvider.Path + " to " + m_currentPathProvider.Path + " commands=" + commandFiles.ToList().Dump());
            foreach(string commandFile in commandFiles)
            {
                // A file whose name already exists in the target makes Move throw, and the
                // remaining files stay behind.
                File.Move(
                    Path.Combine(m_defaultPathProvider.Path, commandFile),
                    Path.Combine(m_currentPathProvider.Path, commandFile)
                );
            }
        }
        
        private IEnumerable<string> GetCommandFiles()
        {
            return (from c in Directory.GetFiles(m_defaultPathProvider.Path)
                    select Path.GetFileName(c))
                    .FilterFileNames();
        }
        
        /// <summary>
        /// Determines if the commands will be migrated: this is, moving commands from the default location to the location pointed
        /// by the current path provider. This method returns true when there was no previous token and the new token differs from it.
        /// </summary>
        private bool ShouldMigrate(string _prevToken, string _newToken)
        {
            // The second condition holds whenever the first does, unless the new token is also
            // null.
            return string.IsNullOrEmpty(_prevToken) && _newToken != _prevToken;
        }

        // IEventReceiver
        public void notify(Event _event)
        {
            if(_event.type == "UserTokenApplied")
            { HandleNewToken(_event as UserTokenApplied); }
        }
    }
}
