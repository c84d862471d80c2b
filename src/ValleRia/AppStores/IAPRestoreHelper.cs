/*
 * Defines the events sent during a purchase restoration. IAPRestored and IAPNotRestored share
 * IAPRestoreResult, which carries the product just handled and the batch totals, and works out the
 * remaining count and progress from them. AllIAPsRestored carries the final lists of restored and
 * failed products.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.AppStores
{
	/// <summary>
	/// The counts are stored exactly as given. Only RemainingProducts and Progress are derived from
	/// them.
	/// </summary>
	public abstract class IAPRestoreResult : Event
	{
		private String m_eventID;
		
		private Product m_lastProduct;
		
		private int m_totalInBatch;
		
		private int m_restored;
		
		public IAPRestoreResult(String _eventID, Product _product, int _totalInBatch, int _totalRestored) : base(_eventID)
		{
			m_lastProduct = _product;

			m_totalInBatch = _totalInBatch;
			
			m_restored = _totalRestored;
		}
		
		public Product LastProduct
		{
			get { return m_lastProduct; }
		}
		
		public int TotalInBatch
		{
			get { return m_totalInBatch; }
		}
		
		public int RestoredProducts
		{
			get { return m_restored; }
		}
		
		public int RemainingProducts
		{
			// Example: a batch of 4 with 3 restored gives 1 remaining.
			get { return TotalInBatch - RestoredProducts; }
		}

		public float Progress
		{
			get
			{
				// An empty batch reports 0 instead of dividing by zero. Otherwise 3 restored of 4
				// gives 0.75.
				if (TotalInBatch == 0)
				{
					return 0;
				}
				return RestoredProducts / ((float)TotalInBatch);
			}
		}
		
		public override String ToString()
		{
			return String.Format("[{0}: LastProduct={1}, TotalInBatch={2}, RestoredProducts={3} RemainingProducts={4}]",
			                     type,
			                     LastProduct,
			                     TotalInBatch, 
			                     RestoredProducts,
			                     RemainingProducts);
		}
	}
	
	public class IAPRestored : IAPRestoreResult
	{
		public const String EVENT_ID = "IAPRestored";
		
		public IAPRestored(Product _product, int _totalInBatch, int _totalRestored) : base(EVENT_ID, _product, _totalInBatch, _totalRestored)
		{
		}
	}
	
	public class IAPNotRestored : IAPRestoreResult
	{
		public const String EVENT_ID = "IAPNotRestored";
		
		public IAPNotRestored(Product _product, int _totalInBatch, int _totalRestored) : base(EVENT_ID, _product, _totalInBatch, _totalRestored)
		{
		}
	}
	
	public class AllIAPsRestored : Event
	{
		public const String EVENT_ID = "AllIAPsRestored";
		
		private IList<Product> m_successfulProducts;
		
		private IList<Product> m_failedProducts;
		
		/// <summary>
		/// The lists are kept by reference, so later changes the sender makes to them show through
		/// RestoredProducts and FailedProducts.
		/// </summary>
		public AllIAPsRestored(IList<Product> _successfulProducts, IList<Product> _failedProducts) : base(EVENT_ID)
		{
			m_successfulProducts = _successfulProducts;
			
			m_failedProducts = _failedProducts;
		}
		
		public IList<Product> RestoredProducts
		{
			get { return m_successfulProducts; }
		}
		
		public IList<Product> FailedProducts
		{
			get { return m_failedProducts; }
		}
		
		public override String ToString()
		{
			return String.Format("[AllIAPsRestored: RestoredProducts={0}, FailedProducts={1}]", new object[]{RestoredProducts.Dump(), FailedProducts.Dump()});
		}
	}
}
