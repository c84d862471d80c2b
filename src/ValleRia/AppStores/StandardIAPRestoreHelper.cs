/*
 * Tracks one restoration run. While a run is active, reported purchases are queued unless the
 * ownership provider says the user already has them. Each delivery outcome then removes its
 * product from the queue and dispatches IAPRestored or IAPNotRestored with running counts. The run
 * ends when the queue is empty after a completion or when StopRestorationHandling is called, and
 * AllIAPsRestored is then sent. All handlers do nothing while no run is active.
 */
using System;
using System.Linq;

using System.Collections;
using System.Collections.Generic;

using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Tick;

namespace ValleRia.AppStores
{
	public class StandardIAPRestoreHelper : EventDispatcher, IIAPRestoreHelper
	{
		private IProductOwnershipProvider m_ownershipProvider;
		
		private bool m_restoring;
		
		private IList<Product> m_toRestore;

		private	IList<Product> m_restored;

		private	IList<Product> m_failedToRestore;

		/// <summary>
		/// Counts every product queued in the current run and is not reduced as products complete,
		/// so it acts as the batch total in the progress events.
		/// </summary>
		int m_totalToRestore;
		
		public StandardIAPRestoreHelper(IProductOwnershipProvider _ownershipProvider)
		{
			m_ownershipProvider = _ownershipProvider;
			
			m_restoring = false;
			
			m_toRestore = new List<Product>();

			m_restored = new List<Product>();

			m_failedToRestore = new List<Product>();
		}
		
		public void StartRestorationHandling()
		{
			m_restoring = true;

			m_totalToRestore = 0;

			m_toRestore.Clear();

			m_restored.Clear();

			m_failedToRestore.Clear();
		}
		
		public void StopRestorationHandling()
		{
			if (!m_restoring)
			{
				return;
			}
			
			// Because of the check above, this is sent once per run. It hands over the helper's
			// own lists, which the next StartRestorationHandling clears.
			DispatchEvent(new AllIAPsRestored(m_restored, m_failedToRestore));
			
			m_restoring = false;
		}
		
		public void HandleProductPurchased(Product _product)
		{
			if (!m_restoring)
			{
				return;
			}
			
			if (m_ownershipProvider.UserHasProduct(_product.ProductId))
			{
				Logger.Info(" The user already owns " + _product.ProductId + " so we won't restore it.");
				return;
			}

			m_toRestore.Add(_product);
			m_totalToRestore++;

			Logger.Info(" The user does not own " + _product.ProductId + ". Added to the restore queue., total=" + m_totalToRestore);
		}
		
		public void HandleProductDelivered(Product _product)
		{
			if (!m_restoring)
			{
				return;
			}

			m_restored.Add(_product);

			OnProductRestorationComplete(_product, true);
		}
	
		public void HandleProductNotDelivered(Product _product)
		{
			if (!m_restoring)
			{
				return;
			}
			
			m_failedToRestore.Add(_product);
			
			OnProductRestorationComplete(_product, false);
		}

		public bool IsRestoring
		{
			get { return m_restoring; }
		}

		public int TotalProductsToRestore
		{
			get { return m_totalToRestore; }
		}
		
		private void OnProductRestorationComplete(Product _product, bool _success)
		{
			Logger.Info("StandardIAPRestoreHelper.OnProductRestorationComplete product: " + _product.ProductId + ", _success=" + _success + ". Will dispatch corresponding event");
			
			// Removes the first queued product with the same id. When none matches, nothing is
			// removed, but the event below is still dispatched.
			m_toRestore.Remove(m_toRestore.Where(item => item.ProductId == _product.ProductId).FirstOrDefault());

			if (_success)
			{
				// The restored count leaves out failures. With 4 queued, the sequence delivered,
				// delivered, failed makes the failure event report 2 of 4.
				DispatchEvent(new IAPRestored(_product, m_totalToRestore, m_restored.Count));
			}
			else
			{
				DispatchEvent(new IAPNotRestored(_product, m_totalToRestore, m_restored.Count));
			}
			
			if (m_toRestore.Count == 0)
			{
				StopRestorationHandling();
			}
		}
	}
}
