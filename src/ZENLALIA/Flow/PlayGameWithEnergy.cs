/*
 * Asks the rule helper to run the play-game rule for one game. It then branches on the success
 * flag of the next transaction-complete event.
 */
using Brimenex.Events;
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
    public class PlayGameWithEnergy : AbstractDualResultAction
	{
        private string m_gameID;

        public PlayGameWithEnergy(string _gameID, IAction _successAction, IAction _failureAction) : base(_successAction,_failureAction)
        {
            m_gameID       = _gameID;            
        }

        protected override void ExecuteNow()
        {
            // The one-time listener is registered before the rule runs, so a completion raised
            // during that call is still caught.
            EventReceiver<TransactionComplete>.ListenOnce(ZENLALIALumHelper.Instance,(ev) =>
            {
				if( ev.Success ) HandleSuccess();
				else			 HandleFailure();
            });
			ZENLALIALumHelper.Instance.ExecutePlayGameRule(m_gameID);
        }
    }
}
