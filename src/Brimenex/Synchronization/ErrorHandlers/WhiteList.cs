/*
 * Treats a failed server command as handled only when its response status is in a fixed set given
 * at construction. The one- to three-status constructors just wrap their arguments in a list, and
 * repeated statuses collapse into the HashSet.
 */
using System.Collections.Generic;

using Brimenex.Commands;
using Brimenex.Commands.Parsing;
using Brimenex.Events;
using Brimenex.Servercomm;

namespace Brimenex.Synchronization.ErrorHandlers
{
    /// <summary>
    /// White-list that only accepts certain statuses as valid errors when a command is executed.
    /// </summary>
    public class WhiteList : ISynchronizationErrorHandler
    {
        //
        // MEMBERS
        //
        private ICollection<ServerResponseStatus> m_whiteList;
        
        public WhiteList(ServerResponseStatus _status) : this(new List<ServerResponseStatus>{ _status }){}
        public WhiteList(ServerResponseStatus _status1, ServerResponseStatus _status2) : this(new List<ServerResponseStatus>{ _status1, _status2 }){}
        public WhiteList(ServerResponseStatus _status1, ServerResponseStatus _status2, ServerResponseStatus _status3) : this(new List<ServerResponseStatus>{ _status1, _status2, _status3 }){}
        public WhiteList(IEnumerable<ServerResponseStatus> _whiteList)
        {
            m_whiteList = new HashSet<ServerResponseStatus>(_whiteList);
        }

        //
        // ISynchronizationErrorHandler
        //
        public bool HandleError(ServerError _error)
        {
            // True means the status is whitelisted; PolicyBasedSynchronizer stores this result in
            // m_continueWithNextCommand.
            return m_whiteList.Contains(_error.ServerResponse.Status);
        }
    }

}
