/*
 * Base server response holding a status and the command it answers. Subclasses add their payload,
 * and serialization emits the status name under "status".
 */
using System.Collections.Generic;

using Brimenex.Commands;

using ValleRia.Serialization;

namespace Brimenex.Servercomm
{
    public class ServerResponseBasic : ISerializable
    {
        #region Constants

        private const string StatusKey = "status";

        #endregion

        #region Fields

        private ServerResponseStatus m_status;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned through Command.
        /// </summary>
        private BasicCommand m_command;

        #endregion

        #region Properties

        public ServerResponseStatus Status { get { return m_status; } set { m_status = value; } }

        /// <summary>
        /// Resolved on each read from the current status through ServerCommConsts.
        /// </summary>
        public string StatusName { get { return ServerCommConsts.GetStatusName(m_status); } }

        public BasicCommand Command { get { return m_command; } set { m_command = value; } }

        #endregion

        #region Contructor

        public ServerResponseBasic(ServerResponseStatus _status)
        {
            m_status = _status;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only ServerResponseStatus.OK counts as success; every other status is a failure.
        /// </summary>
        public bool Success()
        {
            return m_status == ServerResponseStatus.OK;
        }

        #endregion

        #region ISerializable Implementation

        /// <summary>
        /// Virtual so subclasses can add their own keys; the base emits only the readable status
        /// name.
        /// </summary>
        public virtual SerializationData GetSerializationData()
        {
            return new SerializationData(new Dictionary<string, object>()
                                         {
                                             { StatusKey, StatusName}
                                         });
        }

        #endregion
    }
}
