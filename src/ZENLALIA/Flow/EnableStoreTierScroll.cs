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
			// null check covers only the component.
			var scrollView = GameObject.Find(m_storeItem).transform.FindChild("store_btn").GetComponent<UIDragScrollView>();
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
