/*
 * Opens one page of the StoreScene component found on the object named MainScript, choosing the
 * page by matching the stored name against four fixed labels.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class OpenStorePage : AbstractAction
    {
        private string m_storePageName;

        public OpenStorePage(string _storePageName)
        {
            m_storePageName = _storePageName;
        }

        protected override void ExecuteNow()
        {
            StoreScene store = GameObject.Find("MainScript").GetComponent<StoreScene>();

            // Matching is exact and case-sensitive. A name outside the four labels opens no page,
            // but the action still finishes.
            if (m_storePageName == "GAME MODES")
            {
                store.OpenStorePage(store.storeGamemodes);
            }
            else if (m_storePageName == "SPROKET-TOKENS")
            {
                store.OpenStorePage(store.storeTokens);
            }
            else if (m_storePageName == "MINI-GAMES")
            {
                store.OpenStorePage(store.storeMinigames);
            }
            else if (m_storePageName == "MISCELLANEOUS")
            {
                store.OpenStorePage(store.storeMisc);
            }

            Finish();
        }
    }
}
