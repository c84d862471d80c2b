/*
 * Carries a single ScrollingItem under "ScrollingSilhouettesWrongItem". The item reference is
 * stored as given, so a null passes through unchecked.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class ScrollingSilhouettesWrongItem : Event
    {
        public const string EVENT_ID = "ScrollingSilhouettesWrongItem";

        private ScrollingItem m_item;

        public ScrollingSilhouettesWrongItem(ScrollingItem _item)
            : base("ScrollingSilhouettesWrongItem")
        {
            m_item = _item;
        }

        public ScrollingItem Item { get { return m_item; } }
    }
}
