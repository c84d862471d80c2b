using Brimenex.Core;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Tick;
using ValleRia.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Brimenex.Commands
{
    ///<summary>
    /// Implements the ICommandProcessorRunner interface using a PriorityQueue. 
    /// Commands will be asynchronously pushed from a PriorityQueue and executed one by one with a basic event notification system.
    ///</summary>
    public class QueuedRunner : BasicRunner 
    {
        private PriorityQueue<BasicCommand> m_queue;

        ICollection<BasicCommand> m_currentCommands;

        protected override ICollection<BasicCommand> CurrentCommands
        {
            get
            {
                return m_currentCommands;
            }
        }
        private InstanceCounter m_instanceCnt;

        /// <summary>
        /// Creates a QueuedRunner with a given PriorityQueue.
        /// </summary>
        /// <param name="_ed">The event dispatcher from which to receive login/logout events.</param>
        /// <param name="_queue">The PriorityQueue this QueuedRunner will use to get commands to execute.</param>
        public QueuedRunner(IEventDispatcher _ed, PriorityQueue<BasicCommand> _queue) : base(_ed)
        {
            m_queue = _queue;
            this.m_instanceCnt = new InstanceCounter(typeof(QueuedRunner));
            m_destroyed = false;
        }

        /// <summary>
        /// ReverseComparer reverses the ordering of priorities; RunCommand without a priority uses
        /// 0.
        /// </summary>
        public QueuedRunner(IEventDispatcher _ed) : this(_ed, new PriorityQueue<BasicCommand>(new ReverseComparer<int>()))
        {
            
        }

        ~QueuedRunner()
        {
            Logger.Debug("Object will now be destroyed: " + this);
        }


        public override void RunCommand(BasicCommand _command)
        {
            this.RunCommand(_command, 0);
        }


        public override void RunCommand(BasicCommand _command, int _priority)
        {
            lock (m_queue)
            {
                this.m_queue.Add(_command, _priority);

                Logger.Debug("<color=orange><b>" + this + "</b></color> Added new command to the queue: <b><color=lime>" + _command + "</color></b> with priority: <b>" + _priority + ". </b>");

                Logger.Debug("<b>"+this+"</b> All upcoming commands: <b><color=#227744ff>" + this.m_queue.Dump() + "</color></b>");

                // The pulse wakes a thread blocked in WaitForItemInQueue so it can pick up the new
                // command.
                Monitor.Pulse(m_queue);
            }

        }
        

        public override void notify(Event _event)
        {
        }

        /// <summary>
        /// Function blocks the thread the method was executed on until there is a command ready to process.
        /// The wait function takes into consideration the values of a predicate function, which is 
        /// used to exit the wait state when a certain condition is met.
        /// 
        /// For more info on conditional variables, check https://msdn.microsoft.com/en-us/library/system.threading.monitor.wait(v=vs.110).aspx
        /// and https://msdn.microsoft.com/en-us/library/system.threading.monitor.pulse(v=vs.110).aspx
        /// </summary>
        /// <param name="_predicate">Predicate function. The function exits the wait state if this predicate returns true.</param>
        public void WaitForItemInQueue(Func<bool> _predicate)
        {
            // The wait times out every 50 ms so the predicate can be checked even when no pulse
            // arrives.
            TimeSpan ts = TimeSpan.FromMilliseconds(50);
            lock (m_queue)
            {
                //if the queue is empty, wait until an item is inserted
                while (m_queue.IsEmpty())
                {
                    // Wait gives up the queue lock while it waits and takes it back before
                    // returning, which lets RunCommand add items in the meantime.
                    Monitor.Wait(m_queue, ts);
                    if (_predicate())
                    {
                        // The loop can end with the queue still empty; callers must check again
                        // before taking an item.
                        break;
                    }
                }
            }
        }
        
        public void WaitForItemInQueue()
        {
            this.WaitForItemInQueue(() => { return false; });
        }

        /// <summary>
        /// This function blocks until the queue has an item. When there is one, it takes it out and process it with the command processor.
        /// The thread this function executes on is then blocked until the processing is finished, at which point it returns.
        /// </summary>
        protected void ProcessItemInQueueBlocking()
        {
            if (m_processor == null)
            {
                return;
            }
            if(m_destroyed)
            {
                return;
            }

            BasicCommand _cmd;
            lock (m_queue)
            {
                // Checking CurrentlyProcessing under the queue lock stops a second caller from
                // starting a command while one is already running.
                if (m_queue.IsEmpty() || this.CurrentlyProcessing)
                {
                    return;
                }
                else
                {
                    _cmd = m_queue.Remove();
                    Logger.Debug("<color=orange><b>" + this + "</b></color> Removed command <b><color=lime>" + _cmd.type + "</color></b> from the queue, about to execute it. Upcoming: <b> " + this.m_queue.Count() + "</b> commands");
                    Logger.Debug(this + " <b>" + this.m_queue.Dump() + "</b>");

                }
            }

            //NOTE: This is on purpose outside of the lock block and binded to try, to ensure that in case there are any excpetions
            //leading to not setting CurrentlyProcessing to false, this can be caught and the processing can continue without the
            //game stalling on this command.
            try
            {
                // This is assigned before the flag is set, because setting the flag dispatches an
                // event that includes it.
                m_currentCommands = new List<BasicCommand>() { _cmd };
                //update processing flag and call the processor to do his job
                CurrentlyProcessing = true;
                m_processor.ProcessCommand(_cmd);
                // Waits two ticks after processing, which holds back the next command until then.
                TickHelper.WaitTicks(2);
            }
            catch (Exception e)
            {
                Luminus.Logger.Error("Error while processing the queue in QueuedRunner: " + e);
                throw e;
            }
            finally
            {
                // The finally block always clears the flag, so a throwing command cannot leave the
                // queue stuck.
                CurrentlyProcessing = false;
                m_currentCommands = null;
            }

        }

		private bool m_destroyed = false;

        public override void Destroy()
        {
            m_destroyed = true;
        }

        public override string ToString()
        {
            return string.Format("[QueuedRunner: {0}]", m_instanceCnt);
        }
    }
}
