using System.Collections.Generic;

using ValleRia.Utils;

using Brimenex.Core;
using Brimenex.Synchronization;

using Brimenex.Extensions;
using Brimenex.Commands.Executable.Offline;

namespace Brimenex.Commands.Executable
{
    using ConnectionMode = Brimenex.ConnectionMode.AbstractConnectionMode.Mode;
    /// <summary>
    /// Command factory which will create appropriate commands depending on current connection mode.
    /// </summary>
    public class ConnectionBasedCommandFactory : IExecutableCommandFactory
    {
        private Brimenex.ConnectionMode.AbstractConnectionMode m_connectionMode;
        private ICommandStorage m_syncStorage;
        private IDictionary<ConnectionMode, IExecutableCommandFactory> m_commandFactories;
        private InstanceCounter m_instanceCnt;

        public ConnectionBasedCommandFactory(IDictionary<ConnectionMode, IExecutableCommandFactory> _commandFactories , Brimenex.ConnectionMode.AbstractConnectionMode _connectionMode , ICommandStorage _syncStorage)
        {
            m_instanceCnt = new InstanceCounter(typeof(ConnectionBasedCommandFactory));
            m_commandFactories = new Dictionary<ConnectionMode, IExecutableCommandFactory>(_commandFactories);
            m_connectionMode = _connectionMode;
            m_syncStorage = _syncStorage;
        }

        #region IExecutableCommandFactory Implementation
        
        public IExecutableCommand Create(BasicCommand _command)
        {
            IExecutableCommandFactory factory = null;
            // The mode is picked per command, so one queue can mix online and offline execution as
            // pending sync entries drain.
            ConnectionMode mode = DecideMode(_command);

            // A mode with no registered factory yields Noop, so the command is dropped instead of
            // failing.
            if (!m_commandFactories.TryGetValue(mode , out factory))
            {
                return Noop.Instance;
            }

            return factory.Create(_command);
        }

        #endregion

        /// <summary>
        /// Decides what mode should be used to create a command.
        /// If there are any offline commands pending execution, it enforces an offline command creation to ensure playback is kept,
        /// except for login commands, which always use the current connection mode.
        /// After all pending offline commands are executed, Lum should automatically stop enforcing offline command creation.
        /// </summary>
        private Brimenex.ConnectionMode.AbstractConnectionMode.Mode DecideMode(BasicCommand _command)
        {
            // With nothing pending sync, the current mode is used directly.
            if (m_syncStorage.Count == 0)
            {
                return m_connectionMode.ConnectionMode;
            }

            // Login bypasses the pending-sync rule so the user can reconnect while offline work is
            // still waiting.
            if (_command.type == "login")
            {
                return m_connectionMode.ConnectionMode;
            }

            // While any offline command waits, new commands also run offline so they stay ordered
            // behind the pending ones.
            return ConnectionMode.Offline;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Lum.Commands.Executable.ConnectionBasedCommandFactory"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Lum.Commands.Executable.ConnectionBasedCommandFactory"/>.</returns>
        public override string ToString()
        {
            return string.Format("[ConnectionBasedCommandFactory {0}]", m_instanceCnt);
        }
    }//class
}//namespace
