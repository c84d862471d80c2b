/*
 * Removes the overlay that ShowOverlay creates by looking it up under ShowOverlay.OVERLAY_NAME and
 * destroying it through NGUI. If no such object exists, nothing is destroyed and the action still
 * finishes at once.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class HideOverlay : AbstractAction
    {
        public HideOverlay()
        {
        }

        protected override void ExecuteNow()
        {
            Hide();
            Finish();
        }

        private void Hide()
        {
            GameObject overlay = GameObject.Find(ShowOverlay.OVERLAY_NAME);
            if (overlay != null)
            {
                NGUITools.Destroy(overlay);
            }
        }
    }
}
