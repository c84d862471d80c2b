/*
 * Holds commands in order and runs them one at a time through a delegate given at construction.
 * ExecuteNextCommand runs the front command only when the queue is not paused and the ready flag
 * is set, and then clears the flag. The caller must call SetReadyForNextCommand(true) once a
 * command finishes before the next one can start.
 */
namespace Brimenex.Queues
{
    using System.Collections.Generic;
    using UnityEngine;
    using Brimenex.Commands;

    public delegate void ExecuteCommandDelegate(BasicCommand _command);

    public class CommandQueueMgr
    {
        private List<BasicCommand> m_queue;
        private ExecuteCommandDelegate m_delegate;
        private bool m_paused;
        /// <summary>
        /// Starts false, so nothing runs until SetReadyForNextCommand(true) is first called.
        /// </summary>
        private bool m_readyToContinue;

        public CommandQueueMgr(ExecuteCommandDelegate _delegate)
        {
            this.m_queue = new List<BasicCommand>();
            this.m_delegate = _delegate;
        }

        public void AddToQueue(BasicCommand _command)
        {
            this.m_queue.Add(_command);
        }

        public void AddToQueueFront(BasicCommand _command)
        {
            this.m_queue.Insert(0, _command);
        }

        public void RemoveAllCommands()
        {
            this.m_queue.Clear();
        }

        public void ExecuteNextCommand()
        {
            if (IsPaused())
            {
                return;
            }

            if (!m_readyToContinue)
            {
                return;
            }

            if (m_queue.Count == 0)
            {
                return;
            }

            BasicCommand command = this.m_queue[0];
            // A null entry is removed without running anything and leaves the ready flag set.
            m_queue.RemoveAt(0);
            if (command != null)
            {
                SetReadyForNextCommand(false);
                ExecuteCommand(command);
            }
        }

        public void ExecuteCommand(BasicCommand _command)
        {
            // Runs the command at once, bypassing the queue, the pause and the ready flag.
            this.m_delegate(_command);
        }

        public void SetReadyForNextCommand(bool _ready)
        {
            m_readyToContinue = _ready;
        }

        public void Pause()
        {
            m_paused = true;
        }

        public void Resume()
        {
            m_paused = false;
        }

        public bool IsPaused()
        {
            return m_paused;
        }

        public long Size()
        {
            return this.m_queue.Count;
        }
    }
}
