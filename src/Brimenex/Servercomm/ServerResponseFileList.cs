/*
 * Response carrying the file names the server returned next to its status.
 */
using Brimenex.Commands;
using System.Collections.Generic;

namespace Brimenex.Servercomm
{
    public class ServerResponseFileList : ServerResponseBasic
    {
        #region Fields

        /// <summary>
        /// May be null when the response had no usable "files" array, so callers should check
        /// before enumerating.
        /// </summary>
        private IEnumerable<string> m_files;

        #endregion

        #region Properties

        public IEnumerable<string> Files { get { return m_files; } }

        #endregion

        #region Constructor

        public ServerResponseFileList(ServerResponseStatus _status, IEnumerable<string> _files) : base(_status)
        {
            m_files = _files;
        }

        #endregion
    }
}
