/*
 * Response carrying the device id string parsed from the server, which is null when it was absent.
 */
using Brimenex.Commands;

namespace Brimenex.Servercomm
{
    public class ServerResponseDeviceID : ServerResponseBasic
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and only exposed through a getter.
        /// </summary>
        private string m_udid;

        #endregion

        #region Properties

        public string DeviceUDID { get { return m_udid; } }

        #endregion

        #region Constructor

        public ServerResponseDeviceID(ServerResponseStatus _status, string _udid) : base(_status)
        {
            m_udid = _udid;
        }

        #endregion
    }
}
