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
			// transform access then throws before the null check.
			var scrollView = GameObject.Find(m_storeItem).transform.FindChild("store_btn").GetComponent<UIDragScrollView>();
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
