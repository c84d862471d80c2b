using ValleRia.Events;

namespace ValleRia.Application.AppStateChange
{
	///<summary>
	/// Mission: Manages all the states of the application
	/// Responsability: Know which applications are running at all times
	/// Collaborations: Events
	///</summary>
	public abstract class AbstractAppStateChangeHelper : EventDispatcher
	{
		protected AbstractAppStateChangeHelper()
		{
		}

		/// <summary>
		/// Raised before the app goes to the background. Listeners can act here before the move
		/// happens.
		/// </summary>
		public void BroadcastAppWillEnterBackground()
		{
			DispatchEvent( new Events.AppStateUpdate( Events.AppStateChangeStatus.WillEnterBackground ) );
		}

		public void BroadcastAppWillEnterForeground()
		{
			DispatchEvent( new Events.AppStateUpdate( Events.AppStateChangeStatus.WillEnterForeground ) );
		}

		public void BroadcastAppDidEnterBackground()
		{
			DispatchEvent( new Events.AppStateUpdate( Events.AppStateChangeStatus.DidEnterBackground ) );
		}

		public void BroadcastAppDidEnterForeground()
		{
			DispatchEvent( new Events.AppStateUpdate( Events.AppStateChangeStatus.DidEnterForeground ) );
		}

		/// <summary>
		/// Sends the WillTerminate status. Listeners are reached in the order the dispatcher uses.
		/// </summary>
		public void BroadcastAppWillTerminate()
		{
			DispatchEvent( new Events.AppStateUpdate( Events.AppStateChangeStatus.WillTerminate ) );
		}
	}
}
