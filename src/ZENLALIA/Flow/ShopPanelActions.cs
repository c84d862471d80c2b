/*
 * Adds shop hooks for unlock and in-app purchase outcomes to the panel action pack, each
 * defaulting to a NullAction. It also adds a scrollable variant that carries the name of the item
 * to focus.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class ShopPanelActions : PanelActions
	{
		public IAction OnUnlockSuccessComplete 	= new NullAction();
		public IAction OnUnlockFailureComplete 	= new NullAction();
		public IAction OnIAPSuccessComplete    	= new NullAction();
		public IAction OnIAPFailureComplete    	= new NullAction();

		public ShopPanelActions() { }
	}

    public class ScrollableSceneActions : PanelActions
    {
        public string FocusedItem;

        public ScrollableSceneActions(string _focusedItem)
        {
            FocusedItem = _focusedItem;
        }
    }
}
