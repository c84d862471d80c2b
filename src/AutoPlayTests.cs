using System.Collections;
using UnityEngine;
using ZENLALIA.Flow;
using ZENLALIA.Scenes;

/// <summary>
/// Developer tool started from DevPanelScene: plays a number of quick games one after the other,
/// going through the minigames in turn. Each round starts from the main menu and waits for the game
/// to end and the main menu to come back, plus the extra duration, before the next one.
/// </summary>
public class AutoPlayTests : MonoBehaviour
{
    private const string MAIN_MENU_SCENE = "MainMenu";

    private int   m_rounds = 1;
    private float m_extraRoundDuration;

    public void SetRounds(int _rounds)
    {
        m_rounds = _rounds;
    }

    public void SetExtraRoundDuration(float _seconds)
    {
        m_extraRoundDuration = _seconds;
    }

    private void Start()
    {
        StartCoroutine(PlayRounds());
    }

    private IEnumerator PlayRounds()
    {
        for (int round = 0; round < m_rounds; round++)
        {
            yield return WaitForScene(MAIN_MENU_SCENE);
            yield return new WaitForSeconds(m_extraRoundDuration);

            string minigame = MiniGameTypes.AllMiniGames[round % MiniGameTypes.AllMiniGames.Count];
            Debug.Log("AutoPlayTests: round " + (round + 1) + " of " + m_rounds + ", " + minigame);
            ActionFactory.CreateStartQuickGame(minigame).Execute();

            // The round is over once the game has left the main menu and the flow has come back.
            while (Scenes.Instance.CurrentLevelName == MAIN_MENU_SCENE)
            {
                yield return null;
            }
        }

        yield return WaitForScene(MAIN_MENU_SCENE);
        Destroy(this);
    }

    private IEnumerator WaitForScene(string _sceneName)
    {
        while (Scenes.Instance.CurrentLevelName != _sceneName)
        {
            yield return null;
        }
    }
}
