using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class EnableStoreTierScroll : AbstractAction
	{
		private string m_storeItem;

		public EnableStoreTierScroll(string _storeItem)
		{
			
		    m_storeItem = _storeItem;
		}

		protected override void ExecuteNow()
		{
			
			// As in the disable action, looks up the store_btn child of the named item, and the
			// enable is skipped when the item, the button or the component is missing.
			var storeItem = GameObject.Find(m_storeItem);
			var storeBtn = storeItem != null ? storeItem.transform.FindChild("store_btn") : null;
			var scrollView = storeBtn != null ? storeBtn.GetComponent<UIDragScrollView>() : null;
			{
				if (scrollView != null)
				{
					scrollView.enabled = true;
				}
			}

			Finish();
		}
	}
}
