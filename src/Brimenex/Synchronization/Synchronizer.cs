using System;
using System.Collections.Generic;
using System.Threading;
using ValleRia.Events;
using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.Events;

namespace Brimenex.Synchronization
{
	/// <summary>
	/// Stores the commands run offline (SaveForSynchronization) and replays them online, in order, when
	/// a synchronization starts. A replay runs on its own thread with its own dispatcher and reports
	/// Sync events (Start, Progress, Failure, End) on the main dispatcher, which pause and resume the
	/// Luminus command runner. A command whose error is not tolerated stops the replay and stays
	/// stored for the next one.
	/// </summary>
	public class Synchronizer : IEventReceiver
	{
		protected IEventDispatcher m_eventDispatcher;
		protected ICommandStorage m_commands;
		protected ICommandProcessor m_commandProcessor;
		protected IEventDispatcher m_commandEventDispatcher;

		/// <summary>
		/// Cleared by HandleError when the command being replayed must not be dropped.
		/// </summary>
		protected bool m_continueWithNextCommand;

		private object m_lock = new object();
		private bool m_synchronizing;
		private bool m_abort;

		public Synchronizer(IEventDispatcher _eventDispatcher, ICommandStorage _commands, ICommandProcessorRunner _luminusRunner, ICommandProcessor _commandProcessor, IEventDispatcher _commandEventDispatcher, IIdentificationInfoProvider _idProvider)
		{
			m_eventDispatcher = _eventDispatcher;
			m_commands = _commands;
			m_commandProcessor = _commandProcessor;
			m_commandEventDispatcher = _commandEventDispatcher;
			m_synchronizing = false;
			m_abort = false;

			m_eventDispatcher.AddListener(this);
			// Ahead of the error handlers of the replay dispatcher, so the decision is taken before
			// the failed command returns.
			m_commandEventDispatcher.AddListener(new EventReceiver<ServerError>(_ev => HandleError(_ev)), int.MaxValue);
		}

		public void notify(Event _event)
		{
			switch (_event.type) {
				case SaveForSynchronization.EVENT_ID:
					m_commands.Enqueue((_event as SaveForSynchronization).Command);
					break;
				case UserTokenApplied.EVENT_ID:
					// The storage folder follows the user token.
					m_commands.Reload();
					break;
				case SyncDirective.EVENT_ID:
					if ((_event as SyncDirective).DirectiveType == SyncDirective.Type.Abort) {
						m_abort = true;
					}
					break;
			}

			if (ShouldStartSynchronization(_event)) {
				StartSynchronization();
			}
		}

		/// <summary>
		/// By default only an explicit start directive starts a synchronization.
		/// </summary>
		protected virtual bool ShouldStartSynchronization(Event _ev)
		{
			SyncDirective directive = _ev as SyncDirective;
			return directive != null && directive.DirectiveType == SyncDirective.Type.Start;
		}

		/// <summary>
		/// By default no error is tolerated: the replay stops and the command stays stored.
		/// </summary>
		protected virtual void HandleError(ServerError _error)
		{
			m_continueWithNextCommand = false;
		}

		private void StartSynchronization()
		{
			lock (m_lock) {
				if (m_synchronizing || m_commands.Count == 0) {
					return;
				}
				m_synchronizing = true;
				m_abort = false;
			}

			Thread thread = new Thread(Synchronize);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Synchronize()
		{
			int total = m_commands.Count;
			int completed = 0;
			bool failed = false;

			m_eventDispatcher.DispatchEvent(new Sync(Sync.Type.Start, completed, total));

			while (!m_abort && m_commands.Count > 0) {
				BasicCommand command = m_commands.Peek();
				command.offlineOrigin = true;
				m_continueWithNextCommand = true;
				try {
					m_commandProcessor.ProcessCommand(command);
				} catch (Exception e) {
					Luminus.Logger.Error("Synchronization of a command failed", new Dictionary<string, object>() { { "exception", e }, { "command", command } });
					m_continueWithNextCommand = false;
				}

				if (!m_continueWithNextCommand) {
					failed = true;
					break;
				}

				m_commands.Dequeue();
				completed++;
				m_eventDispatcher.DispatchEvent(new Sync(Sync.Type.Progress, completed, total));
			}

			if (failed) {
				m_eventDispatcher.DispatchEvent(new Sync(Sync.Type.Failure, completed, total));
			}

			lock (m_lock) {
				m_synchronizing = false;
			}
			m_eventDispatcher.DispatchEvent(new Sync(Sync.Type.End, completed, total));
		}
	}
}
