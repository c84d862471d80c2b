/*
 * Carries a list of Item objects, not ScrollingItem, under "ScrollingSilhouettesSetItems". The
 * list is shared by reference rather than copied.
 */
using System.Collections.Generic;
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class ScrollingSilhouettesSetItems : Event
    {
        public const string EVENT_ID = "ScrollingSilhouettesSetItems";

        private IList<Item> m_allItems;

        public ScrollingSilhouettesSetItems(IList<Item> _allItems)
            : base("ScrollingSilhouettesSetItems")
        {
            m_allItems = _allItems;
        }

        public IList<Item> AllItems { get { return m_allItems; } }
    }
}
