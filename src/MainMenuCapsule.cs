/*
 * Shows a fill level from 0 to 1 on a capsule: the filled sprite's height, the front light's
 * height and position, and optionally the alpha of a case light all scale with the percentage.
 * Sprite references are found by child name in Awake.
 */
using UnityEngine;

public class MainMenuCapsule : MonoBehaviour
{
    public int CAPSULE_FULL_MAX_HEIGHT = 18;
    public int CAPSULE_FRONT_LIGHT_MAX_HEIGHT = 40;

    UISprite m_capsuleFrontLight;
    UISprite m_capsuleCaseLight;
    UISprite m_capsuleFull;
    UISprite m_capsuleEmpty;
    UIWidget m_widget;

    public bool fadeFrontLight = false;

    /// <summary>
    /// Starts at 1 in Awake, but the sprites are not redrawn until SetFill is called.
    /// </summary>
    double m_fillPercent;

    void Awake()
    {
        SetupReferences();
        
        m_fillPercent = 1;
    }

    void SetupReferences()
    {
        m_capsuleFrontLight = transform.FindChild("EnergyCapsuFrontLight").GetComponent<UISprite>();
        m_capsuleFull = transform.FindChild("EnergyCapsule_full").GetComponent<UISprite>();
        m_capsuleEmpty = transform.FindChild("EnergyCapsule_empty").GetComponent<UISprite>();
        m_widget = GetComponent<UIWidget>();
        Transform caseLightT = transform.FindChild("EnergyCapsuleCase_light");
        // The case light is optional. The other three children must exist, or FindChild returns
        // null and GetComponent throws.
        if (caseLightT != null)
            m_capsuleCaseLight = caseLightT.GetComponent<UISprite>();
    }

    public double FillPercent
    {
        get
        {
            return m_fillPercent;
        }
    }

    public void SetFill(double _percentage)
    {
        m_fillPercent = _percentage;

        // Both heights are truncated to int. For example, 0.5 gives a front light of 20 and a full
        // sprite of 9. With fadeFrontLight set, the height is left alone and alpha follows the
        // percentage instead.
        int frontLightHeight = (int)(_percentage * CAPSULE_FRONT_LIGHT_MAX_HEIGHT);
        if (!fadeFrontLight)
            m_capsuleFrontLight.height = frontLightHeight;

        int fullHeight = (int)(_percentage * CAPSULE_FULL_MAX_HEIGHT);

        m_capsuleFull.alpha = 1;
        m_capsuleFrontLight.alpha = 1;
        // Below 2 units, everything is hidden. With the default maximum of 18, this covers
        // percentages below 2/18 ≈ 0.111.
        if (fullHeight >= 2)
        {
            m_capsuleFull.height = fullHeight;

            float halfEmptyPlusHalfFull = fullHeight * 0.5f;
            Vector3 frontLightPos = m_capsuleFrontLight.transform.localPosition;
            // Places the front light half the full height above the full sprite's center. A height
            // of 9 puts it 4.5 units higher.
            frontLightPos.y = m_capsuleFull.transform.localPosition.y + halfEmptyPlusHalfFull;
            m_capsuleFrontLight.transform.localPosition = frontLightPos;
            
            if (m_capsuleCaseLight != null)
                m_capsuleCaseLight.alpha = (float)_percentage;
            if (fadeFrontLight)
                m_capsuleFrontLight.alpha = (float)_percentage; 

        }
        else
        {
            m_capsuleFull.alpha = 0;
            m_capsuleFrontLight.alpha = 0;
            if (m_capsuleCaseLight != null)
                 m_capsuleCaseLight.alpha = 0;
        }
    }

    public void SetFull()
    {
        SetFill(1d);
    }

    public void SetEmpty()
    {
        SetFill(0);
    }

    public void SetEnable(bool _enable)
    {
        m_widget.gameObject.SetActive(_enable);
    }
}
