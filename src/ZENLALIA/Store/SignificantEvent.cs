/*
 * Groups four event types that share a resource ID through SignificantEventFullyComplete. The base
 * takes the event id as a constructor argument and has no EVENT_ID of its own, so each subclass
 * passes its own constant and listeners match on that string. IAPSuccessFullyComplete also keeps
 * the store Product.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class SignificantEventFullyComplete : Event
	{
		private string m_resourceID;

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		/// <summary>
		/// No id is fixed here; the subclass or caller supplies it.
		/// </summary>
		public SignificantEventFullyComplete(string _eventID, string _resourceID) : base(_eventID)
		{
			m_resourceID = _resourceID;
		}
	}

	public class UnlockSuccessFullyComplete : SignificantEventFullyComplete
	{
		public const string EVENT_ID = "UnlockSuccessFullyComplete";
		public UnlockSuccessFullyComplete(string _resourceID) : base(EVENT_ID, _resourceID)
		{
		}
	}

	public class UnlockFailureFullyComplete : SignificantEventFullyComplete
	{
		public const string EVENT_ID = "UnlockFailureFullyComplete";
		public UnlockFailureFullyComplete(string _resourceID) : base(EVENT_ID, _resourceID)
		{
		}
	}

	public class IAPSuccessFullyComplete : SignificantEventFullyComplete
	{
		public const string EVENT_ID = "IAPSuccessFullyComplete";
		private ValleRia.AppStores.Product m_product;

		public IAPSuccessFullyComplete(string _resourceID, ValleRia.AppStores.Product _product) : base(EVENT_ID, _resourceID)
		{
			m_product = _product;
		}

		public ValleRia.AppStores.Product ProductInfo
		{
			get
			{
				return m_product;
			}
		}
	}

	public class IAPFailureFullyComplete : SignificantEventFullyComplete
	{
		public const string EVENT_ID = "IAPFailureFullyComplete";
		public IAPFailureFullyComplete(string _resourceID) : base(EVENT_ID, _resourceID)
		{
		}
	}
}
