/*
 * Moves a UI element from its starting local position toward a screen edge, by the gap between the
 * screen and the playable area. Awake records the start position and anchors once. The component
 * then destroys itself unless executeOnUpdate is set and the build is a debug build; only then
 * does Update keep re-anchoring.
 */
using UnityEngine;

public class UIAnchorPlayableArea : MonoBehaviour
{
    public enum verticals { None, Top, Bottom }
    public enum horizontals { None, Left, Right }

    public bool executeOnUpdate = false;
    public UIAnchorPlayableArea.horizontals horizontalAlign = horizontals.None;
    public UIAnchorPlayableArea.verticals verticalAlign = verticals.None;

    private Vector3 originalPos = Vector3.zero;

    void Awake()
    {
        // Offsets are always added to this captured position, so repeated Anchor calls do not pile
        // up.
        originalPos = this.transform.localPosition;
        Anchor();

        if (!executeOnUpdate || !Developer.isDebugBuild)
        {
            Object.Destroy(this);
        }
    }

    void Update()
    {
        Anchor();
    }

    void Anchor()
    {
        float vdelta = 0;
        float hdelta = 0;

        if (verticalAlign != UIAnchorPlayableArea.verticals.None)
        {
            // With a screen height of 1000 and halfPlayableHeight 400, the gap is 100: Top gives
            // +100, Bottom gives -100.
            vdelta = ((ResolutionHelper.currentScreenHeight / 2) - ResolutionHelper.halfPlayableHeight) * (verticalAlign == UIAnchorPlayableArea.verticals.Top ? 1 : -1);
        }

        if (horizontalAlign != horizontals.None)
        {
            if (ResolutionHelper.IsLandscape())
            {
                Debug.Log("We're on Landscape");
                // Landscape uses halfScreenWidth, and other orientations halve currentScreenWidth;
                // Left moves the element negative and Right positive.
                hdelta = (ResolutionHelper.halfScreenWidth - ResolutionHelper.halfPlayableWidth) * (horizontalAlign == horizontals.Left ? -1 : 1);
            }
            else
            {
                hdelta = ((ResolutionHelper.currentScreenWidth / 2) - ResolutionHelper.halfPlayableWidth) * (horizontalAlign == horizontals.Left ? -1 : 1);
            }
        }

        this.transform.localPosition = originalPos + new Vector3(hdelta, vdelta);
    }
}
