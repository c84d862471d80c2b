using UnityEngine;

/// <summary>
/// Developer settings of a debug build, changed from DevPanelScene. Hiding the dev mode makes a
/// debug build behave as a release one; that choice is kept in PlayerPrefs.
/// </summary>
public class Developer
{
    private const string HIDE_DEV_MODE_KEY = "dev_hideDevMode";

    private static Developer m_instance;

    /// <summary>
    /// Day of the daily reward to test; 0 disables the test.
    /// </summary>
    public int dailyRewardDay;

    public bool testIngameMenu;

    public string[] allGames;

    private Developer()
    {
        allGames = MiniGameTypes.AllMiniGames.ToArray();
    }

    public static Developer instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Developer();
            }

            return m_instance;
        }
    }

    public static bool isDebugBuild
    {
        get { return Debug.isDebugBuild && !instance.GetHideDevMode(); }
    }

    public bool GetHideDevMode()
    {
        return PlayerPrefs.GetInt(HIDE_DEV_MODE_KEY, 0) != 0;
    }

    public void SetHideDevMode(bool _hide)
    {
        PlayerPrefs.SetInt(HIDE_DEV_MODE_KEY, _hide ? 1 : 0);
    }
}
