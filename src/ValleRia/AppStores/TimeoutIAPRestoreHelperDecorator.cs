/*
 * Wraps another restore helper and ends its run on timers instead of waiting indefinitely. A
 * gathering timer, restarted on each reported purchase, closes the window in which purchases are
 * forwarded. A restore timer, restarted on each delivery result, stops the whole run once results
 * stop arriving. Listener and dispatch calls go straight to the wrapped helper, so listeners
 * receive its events.
 */
using System;

#pragma warning disable 0414


using ValleRia.Tick;
using ValleRia.Utils.Timeout;

using ValleRia.Events;

using ValleRia.Logging;

namespace ValleRia.AppStores
{
	public class TimeoutIAPRestoreHelperDecorator : IIAPRestoreHelper
	{
		private IIAPRestoreHelper m_internalHelper;

		private TimeSpan m_gatherTimeout;

		private TimeSpan m_restoreTimeout;

		private TickReceiver m_gatherReceiver;

		private TickReceiver m_restoreReceiver;

		private bool m_gatheringPurchases;
		
		public TimeoutIAPRestoreHelperDecorator(IIAPRestoreHelper _internalHelper, TimeSpan _gatherTimeout, TimeSpan _restoreTimeout)
		{
			m_internalHelper = _internalHelper;
			m_gatherTimeout = _gatherTimeout;
			m_restoreTimeout = _restoreTimeout;

		}
        
		public void StartRestorationHandling()
		{
			// The wrapped helper is started first, so it already accepts purchases when gathering
			// opens below.
			m_internalHelper.StartRestorationHandling();

			// The restore timer runs from the start. If no delivery result arrives within the
			// restore timeout, the run is stopped even while purchases are still being gathered.
			ResetRestorationTimeout();

			// until this point, we won't stop the restoration handling
			// as the IAP helper implementation will check on this.
			// Once we stop gathering, the restorations counter will decrease
			// until 0 and at that point we'll call StopRestorationHandling.
			ResetGatheringTimeout();
		}
        
		private void StopGatheringHandling()
		{
			// Stop looking for purchases we need to handle
			m_gatheringPurchases = false;

			// If there are not any items to restore, abort the restoration process.
			if (TotalProductsToRestore == 0)
			{
				StopRestorationHandling();
			}
		}

        public void StopRestorationHandling()
		{
			// When StandardIAPRestoreHelper is wrapped, a repeated stop from a later timer is
			// ignored because it checks whether a run is active.
			m_internalHelper.StopRestorationHandling();

			TickHelper.RemoveReceiver(m_restoreReceiver);
		}
		
		public void HandleProductPurchased(Product _product)
		{
			// Purchases that arrive before StartRestorationHandling, or after the gathering timer
			// has fired, are dropped without reaching the wrapped helper.
			if (!m_gatheringPurchases)
			{
				return;
			}
			
			m_internalHelper.HandleProductPurchased(_product);

			ResetGatheringTimeout();
		}
		
		public void HandleProductDelivered(Product _product)
		{
			m_internalHelper.HandleProductDelivered(_product);
			
			ResetRestorationTimeout();
		}
	
		public void HandleProductNotDelivered(Product _product)
		{
			m_internalHelper.HandleProductNotDelivered(_product);
			
			ResetRestorationTimeout();
		}
		
		private void ResetGatheringTimeout()
		{
			m_gatheringPurchases = true;
			
			// The previous gathering timer is removed before a new one is set, so the latest
			// purchase decides when gathering ends. With a 5 second timeout and purchases at 0 s
			// and 3 s, gathering closes at 8 s.
			TickHelper.RemoveReceiver(m_gatherReceiver);
			
			m_gatherReceiver = TickHelper.SetTimeout(m_gatherTimeout, 
						                           (dt) =>
						                           {
						                            	StopGatheringHandling();
						                           });
		}
		
		private void ResetRestorationTimeout()
		{
			TickHelper.RemoveReceiver(m_restoreReceiver);
			
			m_restoreReceiver = TickHelper.SetTimeout(m_restoreTimeout, 
						                           (dt) =>
						                           {
						                            	StopRestorationHandling();
						                           });
		}
		
		public bool IsRestoring 
		{ 
			get { return m_internalHelper.IsRestoring; }
		}
		
		public int TotalProductsToRestore
		{ 
			get { return m_internalHelper.TotalProductsToRestore; }
		}

		public void AddListener(IEventReceiver _listener, int _priority)
		{
			m_internalHelper.AddListener(_listener, _priority);
		}
		
		public void AddListener(IEventReceiver _listener)
		{
			m_internalHelper.AddListener(_listener);
		}
		
		public void RemoveListener(IEventReceiver _listener)
		{
			m_internalHelper.RemoveListener(_listener);
		}
		
		public bool HasListener(IEventReceiver _listener)
		{
			return m_internalHelper.HasListener(_listener);
		}
		
		public void DispatchEvent(Event _event)
		{
			m_internalHelper.DispatchEvent(_event);
		}
	}
}
