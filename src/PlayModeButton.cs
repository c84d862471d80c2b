/*
 * Shows and cycles the stored play difficulty on a button. Start reads the current difficulty,
 * turns Fixed or Insane into SkillBased and writes that back. It picks normal or "_dis" sprites by
 * whether the mode is accessible and leaves the button disabled until Enable is called.
 * OnButtonClicked advances to the next mode, stores it with the difficulty provider, refreshes the
 * sprites and reports the change to analytics.
 */
using System;

using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia;
using ValleRia.Actions;
using ValleRia.Application;


using UnityEngine;

public class PlayModeButton : MonoBehaviour
{
    private const string BTN_TIMED = "btn-timed";

    private int m_modeToUnlock;

    private UIButton m_button;

    /// <summary>
    /// Held as an integer; CurrentMode maps 1, 2 and 3 to SkillBased, Relaxed and Insane.
    /// </summary>
    private int m_currentMode = (int)PlayDifficultyType.SkillBased;

    private void Start()
    {
        SetupReferences();
        SetupModeButton();
    }

    private void SetupReferences()
    {
        m_button = GetComponent<UIButton>();
    }

    private void SetupModeButton()
    {
        PlayDifficultyType diffType = ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType;
        if (diffType == PlayDifficultyType.Fixed || diffType == PlayDifficultyType.Insane)
        {
            diffType = PlayDifficultyType.SkillBased;
            ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType = diffType;
        }
        m_currentMode = (int)diffType;

        if (IsModeAccessible(diffType))
        {
            SetModeButton(diffType, true);
        }
        else
        {
            SetModeButton(diffType, false);
        }

        // Stays disabled until Enable(true) is called.
        m_button.enabled = false;
    }

    private string GetModeButtonSprite(PlayDifficultyType _diffType)
    {
        // Produces "btn-" plus the lower-case enum name, so Relaxed gives "btn-relaxed";
        // SkillBased uses "btn-timed" instead.
        string btnToBeChecked = string.Format("btn-{0}", _diffType.ToString().ToLowerInvariant());

        if (_diffType == PlayDifficultyType.SkillBased)
        {
            btnToBeChecked = BTN_TIMED;
            
        }

        return btnToBeChecked;
    }

    private string GetModeName(PlayDifficultyType _diffType)
    {
        return _diffType.ToString();
    }

    /// <summary>
    /// Enabled modes use the base sprite for normal and base plus "_d" for hover and pressed.
    /// Disabled modes use base plus "_dis" for all three.
    /// </summary>
    private void SetModeButton(PlayDifficultyType _diffType, bool _enabled)
    {
        var textureName = GetModeButtonSprite(_diffType);
        var normalName = textureName;
        var highlightName = textureName + "_d";

        if (!_enabled)
        {
            normalName = textureName + "_dis";
            highlightName = normalName;
        }

        var button = m_button.GetComponent<UIButton>();
        button.normalSprite = normalName;
        button.hoverSprite = highlightName;
        button.pressedSprite = highlightName;
    }

    public void OnButtonClicked()
    {
        var newDiffType = GetNextDiffType(m_currentMode);

        PlayDifficultyType diffType = (PlayDifficultyType)newDiffType;
        m_currentMode = newDiffType;
        ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType = diffType;

        bool isModeAvailable = IsModeAccessible(diffType);

        if (isModeAvailable) //Free and unlocked modes.
        {
            SetModeButton(diffType, true);
        }
        else //Locked modes (Concentration Station, Solar Challenge)
        {
            SetModeButton(diffType, false);
        }

        var flow = ServicesByType.GetService<IPlaySessionInfoProvider>();
        // Analytics runs only when a session info provider exists, and gets its upcoming game from
        // it.
        if (flow != null)
        {
            ZENLALIAAnalytics.instance.TogglePlayButtonMode(diffType, isModeAvailable, ServicesByType.GetService<IPlaySessionInfoProvider>().UpcomingGame);
        }
    }

    /// <summary>
    /// Throws ArgumentException for any stored value outside 1 to 3.
    /// </summary>
    public PlayDifficultyType CurrentMode { get { return GetDifficultyTypeByMode(m_currentMode); } }

    private PlayDifficultyType GetDifficultyTypeByMode(int _mode)
    {
        switch (_mode)
        {
            case 1:
                return PlayDifficultyType.SkillBased;
            case 2:
                return PlayDifficultyType.Relaxed;
            case 3:
                return PlayDifficultyType.Insane;
        }

        throw new System.ArgumentException("Invalid mode '" + _mode + "'. Cannot convert to PlayDifficultyType");
    }

    /// <summary>
    /// Fixed and SkillBased both depend on timed-mode access; any other value throws.
    /// </summary>
    private bool IsModeAccessible(PlayDifficultyType _diffType)
    {
        IFeatureAccessProvider featureAccess = ServicesByType.GetService<IFeatureAccessProvider>();

        switch (_diffType)
        {
            case PlayDifficultyType.Fixed:
                return featureAccess.IsTimedModeAccessible;
            case PlayDifficultyType.SkillBased:
                return featureAccess.IsTimedModeAccessible;
            case PlayDifficultyType.Relaxed:
                return featureAccess.IsRelaxedModeAccessible;
            case PlayDifficultyType.Insane:
                return featureAccess.IsInsaneModeAccessible;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void OnConfirmationOK(GenericPanel.Notification _notif)
    {
        // An accepted notice opens the upgrades panel tagged "PlayLockedMode:" plus the mode name,
        // with OnUnlock run on success.
        if (_notif.accepted)
        {
            ActionFactory.CreateShowUpgradesPanel(
                    string.Format("PlayLockedMode:{0}", GetModeName(GetDifficultyTypeByMode(m_currentMode))),
                    new ShopPanelActions() { OnUnlockSuccessComplete = new DelegateAction(OnUnlock) }).Execute();
        }
    }

    /// <summary>
    /// Steps to the next integer modulo the number of enum names, with 0 moved to 1 and Insane's
    /// value moved to SkillBased. With four names, mode 3 gives (3 + 1) % 4 = 0, which becomes 1.
    /// </summary>
    private int GetNextDiffType(int _mode)
    {
        var modeCount = Enum.GetNames(typeof(PlayDifficultyType)).Length;
        var itr = (_mode + 1) % modeCount;

        if (itr == 0)
        {
            itr++;
        }
        else if (itr == (int)PlayDifficultyType.Insane)
        {
            itr = (int)PlayDifficultyType.SkillBased;
        }

        return itr;
    }

    /// <summary>
    /// Switches to enabled sprites if the mode is now accessible; otherwise the disabled sprites
    /// stay.
    /// </summary>
    private void OnUnlock()
    {
        PlayDifficultyType diffType = (PlayDifficultyType)m_currentMode;

        if (IsModeAccessible(diffType))
        {
            SetModeButton(diffType, true);
        }
    }

    public void Enable(bool _enable)
    {
        // The null check covers calls made before Start has cached the button.
        if (m_button != null)
        {
            m_button.enabled = _enable;
        }
    }

}
