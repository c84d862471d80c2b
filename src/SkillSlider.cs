/*
 * Animates a skill bar. A fill sprite widens and an indicator sprite moves right in proportion to
 * a value: 0 keeps the indicator at its start and 1 moves it to the slider's width. Both moves are
 * eased Anims actions that read the shared TransitionDuration and Easing fields. Initialize must
 * run first, since it creates the dispatcher and records the child sprites, the start position and
 * the fill width that every slide is measured from. SlideTo starts both animations and schedules
 * OnSlidingFinished after TransitionDuration, which sends a SkillSliderComplete event to
 * listeners.
 */
using UnityEngine;
using ValleRia.Events;

public class SkillSlider : MonoBehaviour, IEventDispatcher
{
    /// <summary>
    /// Joined with the skill color from MinigameInfo to form the fill sprite name.
    /// </summary>
    private const string m_colorPrefix = "skill-bar/skill-indicator-fill_";

    private UIWidget m_sliderWidget;
    private UISprite m_slideIndicator;
    private UISprite m_slideColor;
    private UISprite m_skillSocket;

    private Vector3 m_indicatorOriginalPosition;
    private float m_currentValue;
    private Vector3 m_scale = Vector3.one;
    private Vector2 m_toPos;
    private int m_fillOriginalWidth;

    public float TransitionDuration;
    public Interpolation.type Easing;

    private EventDispatcher m_dispatcher;

    public void Initialize()
    {
        m_dispatcher = new EventDispatcher();
        SetupReferences();
    }

    private void SetupReferences()
    {
        m_sliderWidget = GetComponent<UIWidget>();
        m_slideIndicator = transform.FindChild("skill_indicator").GetComponent<UISprite>();
        m_slideColor = transform.FindChild("skill-fill_color").GetComponent<UISprite>();

        // The socket child is optional; when it is missing, ExpandSlideColor sizes the fill from
        // the slider width instead.
        Transform skillSocket = transform.FindChild("skill_socket");
        if (skillSocket != null)
        {
            m_skillSocket = transform.FindChild("skill_socket").GetComponent<UISprite>();
        }

        m_indicatorOriginalPosition = m_slideIndicator.transform.localPosition;

        // The start x is shifted left by a fixed amount, and both the indicator travel and the
        // socket-less fill width are measured from this shifted value.
        m_indicatorOriginalPosition.x -= 3f;

        // The fill's starting width becomes its minimum width in ExpandSlideColor.
        m_fillOriginalWidth = m_slideColor.width;
    }

    public void SetSkillColor(string _gameID)
    {
        string skillName = MinigameInfo.GetPrimarySkill(_gameID);
        string skillColor = MinigameInfo.GetSkillColor(skillName);
        m_slideColor.spriteName = m_colorPrefix + skillColor;
    }

    public void SlideTo(float _value)
    {
        m_currentValue = _value;
        MoveSlideIndicator(_value);
        ExpandSlideColor(_value);

        // Completion is scheduled by time rather than by the animations themselves, using the same
        // duration they were given.
        Anims.PerformAfterDelay(new Anims.Callback(OnSlidingFinished), this.gameObject, TransitionDuration);
    }

    private void OnSlidingFinished()
    {
        m_dispatcher.DispatchEvent(new ZENLALIA.Flow.SkillSliderComplete(this));
    }

    public void SlideTo(float _value, float _time, Interpolation.type _easing)
    {
        // These overwrite the public fields, so later single-argument SlideTo calls keep this
        // duration and easing.
        Easing = _easing;
        TransitionDuration = _time;
        SlideTo(_value);
    }

    private void ExpandSlideColor(float _value)
    {
        int slideMaxSize = 0;
        int horizontalSlidingSpaceToRight;

        if (m_skillSocket != null)
        {
            // For example, value 0.5 with a 400-wide socket gives a width of 200.
            slideMaxSize = (int)(_value * m_skillSocket.width);
        }
        else
        {
            horizontalSlidingSpaceToRight = m_sliderWidget.width - (int)m_indicatorOriginalPosition.x;
            slideMaxSize = (int)(_value * horizontalSlidingSpaceToRight);
        }
        // The floor is applied before the resolution division below, so the final width can still
        // end below the original width when the multiplier is above 1.
        if (slideMaxSize < m_fillOriginalWidth)
        {
            slideMaxSize = m_fillOriginalWidth;
        }

        // The division is by the full multiplier, with the result truncated. For example, a 240 fill
        // with a 1.5 multiplier becomes 240 / 1.5 = 160. A multiplier below 1 enlarges the fill.
        slideMaxSize = (int)(slideMaxSize / (float)ResolutionHelper.GetSizeMultiplierFromXHDPI());

        Vector2 toScale = new Vector2(slideMaxSize, m_slideColor.height);
        Anims.Perform(new Anims.ActionEase(new Anims.SetDimensions(TransitionDuration, toScale), Easing), m_slideColor.gameObject);
    }

    private void MoveSlideIndicator(float _value)
    {
        // For example, slider width 300, shifted start x 20 and value 0.5 give 20 + 0.5 * 280 =
        // 160; value 1 always lands exactly on the slider width.
        float horizontalSlidingSpace = m_sliderWidget.width - m_indicatorOriginalPosition.x;
        float displacement = _value * horizontalSlidingSpace;

        // Starting from the current position keeps y and z; only x is replaced.
        m_toPos = m_slideIndicator.transform.localPosition;
        m_toPos.x = m_indicatorOriginalPosition.x + displacement;

        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(TransitionDuration, (Vector3)m_toPos), Easing), m_slideIndicator.gameObject);
    }

    //-------------------------------------
    // EVENTS
    //-------------------------------------
    public void AddListener(IEventReceiver _listener, int _priority)
    {
        // Every listener call forwards to the dispatcher created in Initialize, so these need
        // Initialize to have run.
        m_dispatcher.AddListener(_listener, _priority);
    }

    public void AddListener(IEventReceiver _listener)
    {
        m_dispatcher.AddListener(_listener);
    }

    public void RemoveListener(IEventReceiver _listener)
    {
        m_dispatcher.RemoveListener(_listener);
    }

    public bool HasListener(IEventReceiver _listener)
    {
        return m_dispatcher.HasListener(_listener);
    }

    public void DispatchEvent(ValleRia.Events.Event _event)
    {
        m_dispatcher.DispatchEvent(_event);
    }
}
