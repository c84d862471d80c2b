/*
 * Base for executable commands. It holds the BasicCommand being run and the event dispatcher,
 * gives typed access to the command's parameters, and lets subclasses save the command for later
 * synchronization by dispatching a SaveForSynchronization event. Subclasses supply Execute.
 */
using ValleRia.Events;

using Brimenex.Events;

using UnityEngine;

namespace Brimenex.Commands.Executable
{
	/// <summary>
	/// Basic executable command.
	/// Base class for specific executable commands.
	/// </summary>
	public abstract class BasicExecutableCommand : IExecutableCommand
	{
        protected BasicCommand m_basicCommand;
        protected IEventDispatcher m_eventDispatcher;

        public BasicExecutableCommand(BasicCommand _cmd, IEventDispatcher _eventDispatcher)
        {
            m_basicCommand = _cmd;
            m_eventDispatcher = _eventDispatcher;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public abstract void Execute();

        public virtual BasicCommand GetBasicCommand()
        {
            return m_basicCommand;
        }

        /// <summary>
        /// Uses an as cast, so parameters of another type, or none at all, give null instead of
        /// throwing.
        /// </summary>
        public T GetParams<T>() where T : AbstractCommandParams
        {
            return GetBasicCommand().parameters as T;
        }

        protected virtual void SaveForSynchronization()
        {
            m_eventDispatcher.DispatchEvent(new SaveForSynchronization(m_basicCommand));
        }
    }//class
}//namespace
