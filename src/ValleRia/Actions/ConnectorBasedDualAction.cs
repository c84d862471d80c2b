/*
 * Turns a one-shot connectivity check into a branch. It listens once for the detector's result and
 * then triggers detection. An active connection runs the success action; anything else runs the
 * failure action.
 */
using ValleRia.Logging;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Network.Connectivity;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Actions
{
	public class ConnectorBasedDualAction : AbstractDualResultAction
	{
		IBroadcastingDetector m_detector;
		
		public ConnectorBasedDualAction(IBroadcastingDetector _detector, IAction _successAction, IAction _failureAction) : base(_successAction, _failureAction)
		{
			m_detector = _detector;
		}
		
		override protected void ExecuteNow()
		{
			DispatchHelper<ConnectivityResult>.ListenOnce(m_detector, delegate(ConnectivityResult _event) {
				Logger.Info(this + "   Result: " + _event.ConnectionActive);
				
				if (_event.ConnectionActive == true)
				{
					Logger.Info(this + " -- Will call HandleSuccess()");
					HandleSuccess();
				}
				else
				{
					Logger.Info(this + " -- Will call HandleFailure()");
					HandleFailure();
				}
			});
			
			// Detection starts only after the listener is registered, so a result dispatched
			// during this call still reaches the handler.
			m_detector.DetectNow();
		}
		
	}
}
