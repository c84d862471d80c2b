/*
 * Carries a single ScrollingItem under "ScrollingSilhouettesCorrectItem". The item reference is
 * stored as given, so a null passes through unchecked.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class ScrollingSilhouettesCorrectItem : Event
    {
        public const string EVENT_ID = "ScrollingSilhouettesCorrectItem";

        private ScrollingItem m_item;

        public ScrollingSilhouettesCorrectItem(ScrollingItem _item)
            : base("ScrollingSilhouettesCorrectItem")
        {
            m_item = _item;
        }

        public ScrollingItem Item { get { return m_item; } }
    }
}
