using UnityEngine;

/// <summary>
/// The frame behind a game icon of CreateSessionPanel: a grid frame shows where an icon rests, a
/// selection frame marks a session slot and shows the game that fills it.
/// </summary>
public class GameIconFrame : MonoBehaviour
{
    private const float FADE_DURATION = 0.1f;

    private UISprite m_frameSprite;

    public void Initialize(string _gameId, CreateSessionPanel _selection, Vector3 _pos, int _iconIndex, int _gridPage)
    {
        name = "frame_" + _gameId;
        m_frameSprite = GetComponentInChildren<UISprite>();
        transform.localPosition = _pos;
    }

    public void FadeIn()
    {
        Anims.Perform(new Anims.FadeTo(FADE_DURATION, 1f), m_frameSprite);
    }

    public void FadeOut()
    {
        Anims.Perform(new Anims.FadeTo(FADE_DURATION, 0f), m_frameSprite);
    }

    public void SelectionFadeIn(string _gameID)
    {
        m_frameSprite.spriteName = "simple-240/" + _gameID;
        FadeIn();
    }

    public void SelectionFadeOut()
    {
        FadeOut();
    }
}
