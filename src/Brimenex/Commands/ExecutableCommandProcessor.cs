/*
 * Turns each BasicCommand into an executable command through the injected factory and runs it
 * synchronously on the calling thread; events it receives are ignored.
 */
using ValleRia.Events;
using ValleRia.Utils;

namespace Brimenex.Commands
{
    public class ExecutableCommandProcessor : ICommandProcessor, IEventReceiver
    {
        private IExecutableCommandFactory m_commandFactory;
        private InstanceCounter m_instanceCnt;

        public ExecutableCommandProcessor(IExecutableCommandFactory _factory)
        {
            this.m_instanceCnt = new InstanceCounter(typeof(ExecutableCommandProcessor));
            this.m_commandFactory = _factory;
        }

        public void ProcessCommand(BasicCommand _cmd)
        {
			// Exceptions from Create or Execute propagate to the caller, such as the processing
			// code of a QueuedRunner.
			IExecutableCommand exeCmd = m_commandFactory.Create(_cmd);
			exeCmd.Execute();
        }

        public void notify(Event _ev)
        {

        }

        public override string ToString()
        {
            return string.Format("[ExecutableCommandProcessor {0}]", m_instanceCnt);
        }

    }
}
