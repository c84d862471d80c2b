/*
 * Sends a transaction to the state manipulator after adding session_id and device_time parameters
 * to it.
 */
using Brimenex.Commands;
using Brimenex.Core;

namespace Brimenex.Transactions
{
	/// <summary>
	/// Executes validated commands.
	/// </summary>
	public class TransactionExecutor
	{
		private IStateManipulator m_manipulator;

		public TransactionExecutor(IStateManipulator _manipulator)
		{
			m_manipulator = _manipulator;
		}

		public void ExecuteTransaction(TransactionParams _params)
		{
			// These values are fixed, so every transaction gets session id "1" and device time
			// "0".
			int sessionId = 1;
			long deviceTime = 0;
			_params.AddParam("session_id", sessionId.ToString());
			_params.AddParam("device_time", deviceTime.ToString());
			
			m_manipulator.ExecuteTransaction(_params);
		}
	}
}
