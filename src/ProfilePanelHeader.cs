using System;
using UnityEngine;
using Brimenex.Core;

/// <summary>
/// The header of the profile-style panels: the player's level and XP, and the count of perk
/// points left to spend.
/// </summary>
public class ProfilePanelHeader : MonoBehaviour
{
    private const string PERK_POINTS_RESOURCE = "perk_points";

    private UILabel m_levelLbl;
    private UILabel m_xpLbl;
    private UILabel m_perkPointsLbl;

    public void Initialize(int _level, int _xp, Action _onClose)
    {
        m_levelLbl = transform.Find("level_lbl").GetComponent<UILabel>();
        m_xpLbl = transform.Find("xp_lbl").GetComponent<UILabel>();
        m_perkPointsLbl = transform.Find("perk_points_lbl").GetComponent<UILabel>();

        m_levelLbl.text = _level.ToString();
        m_xpLbl.text = _xp.ToString();
        RefreshPerkPointsRoller();
    }

    public void RefreshPerkPointsRoller()
    {
        m_perkPointsLbl.text = Luminus.Instance.UserStateMgr.GetResourceCount(PERK_POINTS_RESOURCE).ToString();
    }
}
