/*
 * Shows a score and a difficulty rank, and turns the stats icon into a pressable button. Awake
 * finds the icon's BoxCollider2D and hooks its UIEventTrigger press, release and click lists to
 * private methods by name, then creates the event dispatcher. Press and release swap the icon
 * between its pressed and normal sprites, and a click sends ShowStatsPanelEvent to listeners.
 * Refresh rewrites the labels and star sprite and can be called any number of times.
 */
using ZENLALIA;
using ValleRia.Events;
using UnityEngine;
using ZENLALIA.Events;

public class StatsPanel : MonoBehaviour, IEventDispatcher
{
    public UISprite difficultyStarSprite;
    public UILabel difficultyLabel;
    public UILabel scoreLabel;
    public UISprite statsIconSprite;

    private BoxCollider2D statsIconCollider;
    private EventDispatcher eventDispatcher;

    private void SetupReferences()
    {
        statsIconCollider = statsIconSprite.GetComponent<BoxCollider2D>();
    }

    private void SetupButtonEvents()
    {
        UIEventTrigger statsIconTrigger = statsIconCollider.gameObject.GetComponent<UIEventTrigger>();
        // The delegates bind by method name, so renaming the handler methods below breaks the
        // binding without a compile error.
        EventDelegate callbackStatsIconPressed = new EventDelegate(this, "OnStatsIconPressed");
        statsIconTrigger.onPress.Add(callbackStatsIconPressed);
        EventDelegate callbackStatsIconReleased = new EventDelegate(this, "OnStatsIconReleased");
        statsIconTrigger.onRelease.Add(callbackStatsIconReleased);
        EventDelegate callbackStatsIconClicked = new EventDelegate(this, "OnStatsIconClicked");
        statsIconTrigger.onClick.Add(callbackStatsIconClicked);
    }

    void Awake()
    {
        SetupReferences();
        SetupButtonEvents();
        eventDispatcher = new EventDispatcher();
    }

    public void Refresh(int score, SkillRank difficulty)
    {
        RefreshDifficulty(difficulty);
        RefreshScore(score);
    }

    private void RefreshDifficulty(SkillRank difficulty)
    {
        difficultyLabel.text = difficulty.ToString().ToUpperInvariant();
        // The sprite name is the rank's star type, lower-cased, placed between a fixed prefix and
        // suffix.
        difficultyStarSprite.spriteName = string.Format("star_{0}_small", SkillRankUtils.GetSkillRankStarType(difficulty).ToString().ToLower());
    }

    private void RefreshScore(int score)
    {
        scoreLabel.text = FormatScore(score);
    }

    private string FormatScore(int score)
    {
        // Pads scores from 0 to 9999 with leading zeros to five digits; for example, 42 becomes
        // 00042 and 1234 becomes 01234. Negative scores and scores of 10000 or more are returned
        // unpadded.
        string formattedScore = score.ToString();
        if (score >= 100 && score <= 999)
        {
            formattedScore = "00" + formattedScore;
        }
        else if (score >= 1000 && score <= 9999)
        {
            formattedScore = "0" + formattedScore;
        }
        else if (score >= 10 && score <= 99)
        {
            formattedScore = "000" + formattedScore;
        }
        else if (score >= 0 && score <= 9)
        {
            formattedScore = "0000" + formattedScore;
        }
        return formattedScore;
    }

    private void OnStatsIconPressed()
    {
        Debug.Log("PRESS");
        statsIconSprite.spriteName = "btn-stats_d";
    }

    private void OnStatsIconReleased()
    {
        Debug.Log("RELEASE");
        statsIconSprite.spriteName = "btn-stats";
    }

    private void OnStatsIconClicked()
    {
        DispatchEvent(new ShowStatsPanelEvent());
    }

    public void EnableTouch(bool enable)
    {
        // Turning the collider off stops the icon from receiving press, release and click.
        statsIconCollider.enabled = enable;
    }

    //EVENTS
    public virtual void AddListener(IEventReceiver _listener)
    {
        // Listener calls are skipped while the dispatcher does not exist yet, which is the case
        // before Awake; in that state HasListener reports false.
        if (eventDispatcher != null)
        {
            eventDispatcher.AddListener(_listener);
        }
        
    }

    public virtual void AddListener(IEventReceiver _listener, int _priority)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.AddListener(_listener, _priority);
        }
        
    }

    public virtual void RemoveListener(IEventReceiver _listener)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.RemoveListener(_listener);
        }
        
    }

    public virtual bool HasListener(IEventReceiver _listener)
    {
        if (eventDispatcher != null)
        {
            return eventDispatcher.HasListener(_listener);
        }
        return false;
    }

    public virtual void DispatchEvent(ValleRia.Events.Event _event)
    {
        if (eventDispatcher != null)
        {
            eventDispatcher.DispatchEvent(_event);
        }
    }
}
