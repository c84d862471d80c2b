using System;

using Brimenex.Events;
using Brimenex.Commands;

namespace Brimenex.Synchronization
{
    /// <summary>
    /// Handles synchronization details according to policies transmitted by the user. Those policies are called
    /// "ISynchronizationStart" and "ISynchronizationErrorHandler" and are stored as members that delegate behaviour for certain events.
    ///
    /// DEV: Policies are independent and should be interchangeable, don't add functionality advertising their implementation.
    /// </summary>
    public class PolicyBasedSynchronizer : Synchronizer
    {
        /// <param name="_syncStart"> Policy regards to the start of the synchronization.</param>
        /// <param name="_errorHandler"> Policy defining how will the error be handled.</param>
        public PolicyBasedSynchronizer(ValleRia.Events.IEventDispatcher _eventDispatcher, ICommandStorage _commands, ICommandProcessorRunner _luminusRunner, ICommandProcessor _commandProcessor, ValleRia.Events.IEventDispatcher _commandEventDispatcher, Brimenex.Core.IIdentificationInfoProvider _idProvider, ISynchronizationStart _syncStart, ISynchronizationErrorHandler _errorHandler) :
        base(_eventDispatcher, _commands, _luminusRunner, _commandProcessor, _commandEventDispatcher, _idProvider)
        {
            // Either policy may be null, and then the base Synchronizer behaviour applies.
            m_syncStart = _syncStart;
            m_errorHandler = _errorHandler;
        }

        protected override bool ShouldStartSynchronization(ValleRia.Events.Event _ev)
        {
            // Delegate to syncStart
            if(m_syncStart != null)
            { return m_syncStart.ShouldStartSynchronization(_ev); }
            // Or delegate to super class
            else
            { return base.ShouldStartSynchronization(_ev); }
        }

        protected override void HandleError(ServerError _error)
        {
            // Delegate to error handler or delegate to the super class
            if(m_errorHandler != null)
            { m_continueWithNextCommand = m_errorHandler.HandleError(_error); }
            else
            { base.HandleError(_error); }
        }
        
        private ISynchronizationStart m_syncStart;
        private ISynchronizationErrorHandler m_errorHandler;
    }
}
