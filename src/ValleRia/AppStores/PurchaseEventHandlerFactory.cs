using ValleRia.Events;

namespace ValleRia.AppStores
{
	/// <summary>
	/// The factory producing the default event handler for the UniBill store. As described in 
	/// the UniBill project readme, you can use this class to create your own event handler which 
	/// may for example contain additional analytics calls. Then, you can register the event 
	/// handler via the UniBill store implementation constructor.
	/// </summary>
	public static class PurchaseEventHandlerFactory
	{
		/// <summary>
		/// Constructs and returns the default event handler.
		/// </summary>
		public static IPurchaseEventHandler CreateHandler(IEventDispatcher _dispatcher)
		{
			// The store passes itself as dispatcher, so results dispatched by this handler's
			// helper go out as events of the store.
			return new StandardPurchaseEventHandler(_dispatcher);
		}
	}
}
