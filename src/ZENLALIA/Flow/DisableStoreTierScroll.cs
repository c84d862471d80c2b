using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class DisableStoreTierScroll : AbstractAction
	{
		private string m_storeItem;


		public DisableStoreTierScroll(string _storeItem)
		{

		    m_storeItem = _storeItem;
		}

		protected override void ExecuteNow()
		{
			
			// A store item that cannot be found makes GameObject.Find return null, and the
			// scroll view is then left as it is.
			var storeItem = GameObject.Find(m_storeItem);
			var storeBtn = storeItem != null ? storeItem.transform.FindChild("store_btn") : null;
			var scrollView = storeBtn != null ? storeBtn.GetComponent<UIDragScrollView>() : null;
			{
				if (scrollView != null)
				{
					scrollView.enabled = false;
				}
			}

			Finish();
		}
	}
}
