/*
 * Carries a list of ScrollingItem objects under "ScrollingSilhouettesMultiTouch". The list
 * reference itself is stored, so later changes by the sender are visible to listeners.
 */
using System.Collections.Generic;
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class ScrollingSilhouettesMultiTouch : Event
    {
        public const string EVENT_ID = "ScrollingSilhouettesMultiTouch";

        private IList<ScrollingItem> m_items;

        public ScrollingSilhouettesMultiTouch(IList<ScrollingItem> _items)
            : base("ScrollingSilhouettesMultiTouch")
        {
            m_items = _items;
        }

        public IList<ScrollingItem> Items { get { return m_items; } }
    }
}
