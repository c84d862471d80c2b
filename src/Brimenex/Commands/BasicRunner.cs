/*
 * Abstract base for command runners. The constructor registers the runner as a listener on the
 * given event dispatcher, and the processor is supplied later through SetCommandProcessor.
 * Whenever a subclass sets CurrentlyProcessing, a Started or Finished CommandExecution event is
 * dispatched. Subclasses supply the queueing in RunCommand, the commands those events report
 * through CurrentCommands, event handling in notify, and teardown in Destroy.
 */
using Brimenex.Events;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Utils;
using System.Collections.Generic;

namespace Brimenex.Commands
{
	public abstract class BasicRunner : ICommandProcessorRunner, IEventReceiver
	{
		readonly private object m_lock;

		//dataflow links
		protected ICommandProcessor m_processor;
		private IEventDispatcher m_eventDispatcher;

		bool m_processing;
        private InstanceCounter m_instanceCnt;

        protected abstract ICollection<BasicCommand> CurrentCommands
		{
			get;
		}

		public BasicRunner(IEventDispatcher _eventDispatcher)
		{
            this.m_instanceCnt = new InstanceCounter(typeof(BasicRunner));
			m_lock = new object();
			m_eventDispatcher = _eventDispatcher;
			m_eventDispatcher.AddListener(this);
		}

		~BasicRunner()
		{
			Logger.Debug("Object will now be destroyed: "+this);
		}

		public void SetCommandProcessor(ICommandProcessor _processor)
		{
			m_processor = _processor;
		}

		abstract public void RunCommand(BasicCommand _command);

		public object Lock
		{
			get { return m_lock; }
		}

		public bool CurrentlyProcessing
		{
			get
			{
				return m_processing;
			}
			protected set
			{

				// The flag write and its event dispatch share one lock, so events go out in the
				// order the flag changes. CurrentCommands is read at dispatch time, so a subclass
				// must set it before setting the flag.
				lock (this.Lock)
				{
					m_processing = value;
					if (value)
					{
						m_eventDispatcher.DispatchEvent(new CommandExecution(CommandExecution.Status.Started, CurrentCommands));
					}
					else
					{
						m_eventDispatcher.DispatchEvent(new CommandExecution(CommandExecution.Status.Finished, CurrentCommands));
					}
				}			

			}
		}

        public override string ToString()
        {
            return string.Format("[BasicRunner {0}]", m_instanceCnt);
        }

        abstract public void RunCommand(BasicCommand _command, int _priority);

		abstract public void Destroy();

		abstract public void notify(Event _event);
		
	}
}
