using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.StlAbstraction;
using ValleRia.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Brimenex.Commands
{
    ///<summary>
    /// Implements the ICommandProcessorRunner interface using a QueuedRunner with some special synchronisation handling.
    /// There are cases when the game needs to synchronise the offline queue with the online AbstractServerCom, 
    /// which we accomplish by pausing the queue execution, but replacing the queue with an online one before sending a login request.
    /// Should this request be finished by the time we receive a sync.end event, the thread can be run and commands will be sent to the AbstractServerCom.
    /// However, if the thread wasn't finished, we need to cancel the ProcessingThread and replace it with a new one, again in order 
    /// to use a different command queue filled with the saved commands.
    ///</summary>
    public class SeparateThreadRunner : QueuedRunner, IEventReceiver
	{
		ValleRia.StlAbstraction.IThread m_processingThread;

        /// <summary>
        /// 1 keeps the processing loop running; a Sync start with a command in progress sets it to
        /// 0, so the loop ends after that command.
        /// </summary>
        int m_gracefullyStopThread = 0;

        private bool m_destroyed = false;

        /// <summary>
        /// Creates a SeparateThreadRunner with a given PriorityQueue.
        /// </summary>
        /// <param name="_ed">The event dispatcher used to forward ICommandProcessorRunner events from and to.</param>
		public SeparateThreadRunner(IEventDispatcher _ed) : base(_ed)
		{
            m_destroyed = false;
            StartProcessingThread();
		}

        public override void notify(Event _event)
        {
            base.notify(_event);
            switch(_event.type)
            {
                case EventType.Sync:
                    this.ProcessSyncEvent((Sync)_event);
                    break;
            }
        }

        protected void StartProcessingThread()
        {
            // Set to 1 before the thread starts, so the new loop's first check succeeds.
            m_gracefullyStopThread = 1;
            m_processingThread = ValleRia.StlAbstraction.Thread.Create(this.ProcessingThread);
            m_processingThread.Start();
        }

        protected void ProcessSyncEvent(Sync _event)
        {
            switch (_event.SyncType)
            {
                case Sync.Type.Start:
                    // A running command is not cut off; the thread is only asked to stop once the
                    // command finishes.
                    if (this.CurrentlyProcessing)
                    {
                        Interlocked.Exchange(ref m_gracefullyStopThread, 0);
                    }
                    else
                    {
                        // When the thread is idle it is cancelled, and the wait predicate sees
                        // this within 50 ms.
                        m_processingThread.Cancel();
                    }
                    break;

                case Sync.Type.End:
                    // A new thread is started on Sync end; the old one is cancelled so that it
                    // leaves its loop once its current command finishes.
                    m_processingThread.Cancel();
                    StartProcessingThread();
                    
                    break;
            }
        }

		~SeparateThreadRunner()
		{
			Logger.Debug("Object will now be destroyed: " + this);
		}

		

        protected void ProcessingThread(ValleRia.StlAbstraction.IThread _thisThread)
        {
            // Exchange both reads the flag and sets it back to 1; a 0 ends the loop after the
            // current pass.
            while (Interlocked.Exchange(ref m_gracefullyStopThread, 1) == 1)
            {
                try
                {
                    this.WaitForItemInQueue(()=> { return _thisThread.IsCancelled || m_destroyed; });

                    // A cancel or destroy can end the wait with the queue empty, so the loop is
                    // left here before any command is taken.
                    if (_thisThread.IsCancelled || m_destroyed)
                    {
                        break;
                    }

                    this.ProcessItemInQueueBlocking();
                    
                }
                catch(Exception e)
                {
                    // Exceptions are logged and the loop continues, so one failing command does
                    // not kill the thread.
                    Luminus.Logger.Error("Unhandled exception in the processing thread", new Dictionary<string, object>
                    {
                        { "exception", e }
                    });
                }
                
            }
        }

        public override void Destroy()
        {
            // This also ends the current wait, because the predicate reads m_destroyed.
            m_destroyed = true;
            base.Destroy();
        }

    }

}
