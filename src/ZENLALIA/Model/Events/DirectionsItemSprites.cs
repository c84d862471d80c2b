/*
 * Event carrying a jagged UISprite array under "DirectionsItemSprites". It stores and returns the
 * same array reference, so the array is not copied.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class DirectionsItemSprites : Event
    {
        public const string EVENT_ID = "DirectionsItemSprites";

        /// <summary>
        /// Jagged array, so the rows may differ in length.
        /// </summary>
        private UISprite[][] m_sprites;

        public DirectionsItemSprites(UISprite[][] _sprites)
            : base ("DirectionsItemSprites")
        {
            m_sprites = _sprites;
        }

        public UISprite[][] Sprites { get { return m_sprites; } }
    }
}
