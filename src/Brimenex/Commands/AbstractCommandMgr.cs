	using System;


using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Queues;
using Brimenex.Servercomm;

namespace Brimenex.Commands
{
	/// <summary>
	/// Abstract command manager.
	/// Uses a threaded queue manager (CommandQueueMgr) to avoid blocking the main thread.
	/// Derived classes should provide the implementaitons to execute each supported command with the specific commad type,
	/// and to associate each command type with the appropiate result handler class.
	/// </summary>
	public abstract class AbstractCommandMgr : IStateManipulator
	{	
		// The command queue.
		private CommandQueueMgr m_queueManager;
		private BasicCommand m_lastCommand;
		private ICommandResultHandler m_responseHandler;

		/// <summary>
		/// When true, queues will add commands in the end of the queue. When false in the top
		/// </summary>
		/// <remarks>
		/// <para>Some queues might want things to execute right away, while others can wait.</para>
		/// </remarks>
		private bool m_queueDefaultEntryAtEnd;

		/// <summary>
		/// Executes the register device command.
		/// Derived implementations should handle the registration process here.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeRegisterDevice(BasicCommand _command);

		/// <summary>
		/// Executes the request token switch command.
		/// Derived implementations should handle the switch user process here.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeRequestTokenSwitch(BasicCommand _command);

		/// <summary>
		/// Executes the send auth method command.
		/// Derived implementations should handle the authentication process here.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeSendAuthMethod(BasicCommand _command);

		/// <summary>
		/// Executes the IAP identification method command.
		/// Derived implementations should handle sending the parsed receipt here to be verified and onboarded.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeIdentifyByIAP(BasicCommand _command);

		/// <summary>
		/// Executes the send analytics command.
		/// Derived implementations should handle the sending of analytics.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeSendAnalytics(BasicCommand _command);

		/// <summary>
		/// Executes the get game state command.
		/// Derived implementations should handle the retrieving of the game state.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeGetGameState(BasicCommand _command);

		/// <summary>
		/// Executes the get resource list command.
		/// Derived implementations should handle the retrieving of the resource list .
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeGetResourceList(BasicCommand _command);

		/// <summary>
		/// Executes the rule transaction command.
		/// Derived implementations should handle the transaction execution.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeRuleTransaction(BasicCommand _command);

		/// <summary>
		/// Executes the resource modification command.
		/// Derived implementations should handle the resource modification.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeModifyResourceState(BasicCommand _command);

		/// <summary>
		/// Executes the get user metrics command.
		/// Derived implementations should handle the user metric retrieving.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeGetUserMetrics(BasicCommand _command);

		/// <summary>
		/// Executes the update user metric command.
		/// Derived implementations should handle the user metric update.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeUpdateUserMetric(BasicCommand _command);

		/// <summary>
		/// Executes the update user metrics batch command.
		/// Derived implementations should handle the user metric batch update.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected abstract void executeUpdateUserMetricsBatch(BasicCommand _command);

		/// <summary>
		/// Determines if the passed in command type is supported by this command manager.
		/// </summary>
		/// <returns><c>true</c> if supports command specified type; otherwise, <c>false</c>.</returns>
		/// <param name="_commandType">Command type.</param>
		public abstract bool supportsCommand(string _commandType);

		public AbstractCommandMgr()
		{
			// The queue calls back into ExecuteCommand, so the abstract execute methods can run
			// before a derived constructor finishes if Resume starts work early.
			m_queueManager = new CommandQueueMgr(ExecuteCommand);
			m_responseHandler = null;
			m_lastCommand = null;
			m_queueDefaultEntryAtEnd = true;
			// The queue starts resumed; commands added right after construction are picked up
			// without a separate start call.
			m_queueManager.Resume();
		}

		/// <summary>
		/// Adds a given command to the command queue.
		/// </summary>
		/// <param name="_command">Command.</param>
		protected void addToQueue(BasicCommand _command)
		{
			// Null commands, such as when the factory yields none, are dropped silently instead of
			// reaching the queue.
			if(null == _command)
			{
				return;
			}
			// Default entry is at the end, giving first-in first-out order; when false every new
			// command jumps ahead of the waiting ones.
			if (m_queueDefaultEntryAtEnd)
			{
				m_queueManager.AddToQueue(_command);
			}
			else
			{
				m_queueManager.AddToQueueFront(_command);
			}
		}

		/// <summary>
		/// Adds the command to the front of the queue.
		/// </summary>
		protected void AddToQueueFront(BasicCommand _command)
		{
			// Unlike addToQueue, this bypasses the null check and the default-entry setting.
			m_queueManager.AddToQueueFront(_command);
		}

		/// <summary>
		/// Gets the response handler.
		/// </summary>
		/// <returns>The response handler.</returns>
		protected ICommandResultHandler getResponseHandler()
		{
			return m_responseHandler;
		}

		/// <summary>
		/// Signals the queue that the last command is done and that a new executing command can begin.
		/// </summary>
		protected void moveOnWithNextCommand()
		{
			// Derived execute methods must call this when a command finishes, or the queue will
			// not hand out the next one.
			m_queueManager.SetReadyForNextCommand(true);
		}

		/// <summary>
		/// Executes the command by calling the command-specific methods, which must be implemented by derived classes.
		/// </summary>
		/// <param name="_command">Command.</param>
		public void ExecuteCommand(BasicCommand _command)
		{
			// Stored before dispatch so the result handler can see which request produced a
			// response.
			m_lastCommand = _command;
			switch(_command.type)
			{
				case "register_device":
					executeRegisterDevice(_command);
					break;
				case "request_user_token_switch":
					executeRequestTokenSwitch(_command);
					break;
				case "send_auth_method":
					executeSendAuthMethod(_command);
					break;
				case "id_by_iap":
					executeIdentifyByIAP(_command);
					break;
				case "send_analytics":
					executeSendAnalytics(_command);
					break;
				case "get_game_state":
					executeGetGameState(_command);
					break;
				case "get_resource_list":
					executeGetResourceList(_command);
					break;
				case "execute_transaction":
					executeRuleTransaction(_command);
					break;
				case "modify_res_state":
					executeModifyResourceState(_command);
					break;
				case "get_user_metrics":
					executeGetUserMetrics(_command);
					break;
				case "update_user_metric":
					executeUpdateUserMetric(_command);
					break;
				case "update_user_metrics_batch":
					executeUpdateUserMetricsBatch(_command);
					break;
				// Unknown types do nothing here, including not signalling the queue to move on.
				default:
					break;
			}			
		}

		/// <summary>
		/// Adds a command to the queue, provided it is supported.
		/// </summary>
		/// <param name="_type">Type of the command.</param>
		/// <param name="_params">Parameters.</param>
		private void addCommandToQueue(string _type, AbstractCommandParams _params)
		{
			// Unsupported types are dropped without notice, so callers get no error for a command
			// this manager cannot run.
			if (supportsCommand(_type))
			{
				addToQueue(ServerCommCommandFactory.createCommand(_type, _params));
			}
		}

		/// <summary>
		/// Executes a transaction for the given action name.
		/// </summary>
		public void ExecuteTransaction(TransactionParams _params)
		{
			addCommandToQueue("execute_transaction", _params);
		}

		/// <summary>
		/// Modifies a resource to a given state
		/// </summary>
		public void modifyResourceState(ResourceStateParams _params)
		{
			addCommandToQueue("modify_res_state", _params);
		}
		
		/// <summary>
		/// Updates a game metric with a given state.
		/// </summary>
		public void updateGameMetric(MetricStateParams _params)
		{
			addCommandToQueue("update_user_metric", _params);
		}

		/// <summary>
		/// Updates the game metrics in batch with a batch of given state.
		/// </summary>
		public void updateGameMetricsBatch(BatchMetricsStateParams _params)
		{
			// This queues the type "update_user_metrics_batch" with batch parameters, so it reaches
			// executeUpdateUserMetricsBatch.
			addCommandToQueue("update_user_metrics_batch", _params);
		}

		/// <summary>
		/// Sets the result handler.
		/// </summary>
		/// <param name="_handler">Handler.</param>
		public void SetResultHandler(ICommandResultHandler _handler)
		{
			m_responseHandler = _handler;
		}

		/// <summary>
		/// Pause command executions.
		/// </summary>
		/// <param name="_paused">If set to <c>true</c> paused.</param>
		public void SetIsPaused(bool _paused)
		{
			if(_paused)
			{
				m_queueManager.Pause();
			}
			else
			{
				m_queueManager.Resume();
			}
		}

		/// <summary>
		/// Determines if is paused.
		/// </summary>
		/// <returns><c>true</c> if is paused; otherwise, <c>false</c>.</returns>
		public bool IsPaused()
		{
			return m_queueManager.IsPaused();
		}

		/// <summary>
		/// Removes all queued commands.
		/// </summary>
		public void removeAllQueuedCommands()
		{
			m_queueManager.RemoveAllCommands();
		}

		/// <summary>
		/// Retrieves the last executed Command object.
		/// Used primarily from the response handler to see what the request actually was.
		/// Note this returns a real reference, so don't abuse it.
		/// </summary>
		/// <returns>The last command executed.</returns>
		private BasicCommand getLastCommand()
		{
			return m_lastCommand;
		}
		
		/// <summary>
		/// Retrieves the last executed Command object.
		/// After the object is returned, the internal member which keeps the last command is set to null.
		/// Used primarily from the response handler to see what the request actually was.
		/// Note this returns a real reference, so don't abuse it.
		/// </summary>
		/// <returns>The last command executed.</returns>
		private BasicCommand stealLastCommand()
		{
			// Clearing the field means a second call returns null until the next command executes.
			BasicCommand last = m_lastCommand;
			m_lastCommand = null;
			return last;
		}
	}//class
}//namespace
