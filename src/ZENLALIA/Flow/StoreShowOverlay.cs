using System;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to show the overlay of a store page
	/// </summary>
	public class StoreShowOverlay : AbstractAction
	{
		private string m_storePageName;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="StoreShowOverlay"/> class.
		/// </summary>
		/// <param name="_storePageName">Name of the store page to show its overlay</param>
		public StoreShowOverlay(string _storePageName)
		{
			m_storePageName = _storePageName;
		}
		
		/// <summary>
		/// The store page is found by object name and must carry a StorePage component.
		/// </summary>
		protected override void ExecuteNow ()
		{
			StorePage storePage = (StorePage) GameObject.Find(m_storePageName).GetComponent(typeof(StorePage));
			storePage.ShowOverlay();
			Finish();
		}

	}
}
