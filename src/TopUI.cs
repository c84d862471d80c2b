/*
 * Drives the in-game top bar: a five-digit score counter, a countdown watch or a moves counter, a
 * star progress bar with combo stars, and the pause button. Setup selects the bar and star set for
 * the level's star tier, caches the watch hand and hides either the watch or the moves panel.
 * Score and bonus-time changes are tweened by coroutines that write through the displayedScore and
 * DisplayedTime setters. Those setters update the labels, and the time setter also redraws the
 * watch. Below 5 seconds a looping tick sound plays, and SetActive suspends and resumes it. Scene
 * pause and resume callbacks change alpha and the depth of every child panel.
 */
using System.Collections;
using ZENLALIA;
using UnityEngine;
using Math = System.Math;
using Convert = System.Convert;

public class TopUI : MonoBehaviour {

	/// <summary>
	/// Its fillAmount and sprite are driven by UpdateWatch, with the sprite name taken from
	/// colorNames.
	/// </summary>
	public UISprite clock;
    public UISprite[] progressBars;
    public UISprite progressBar;
	/// <summary>
	/// Index 0 is used at 5 seconds or more, and index 1 below 5 seconds.
	/// </summary>
	public string[] colorNames;
	/// <summary>
	/// Element 0 is where a new combo star starts, and element 1 is the midpoint it flies to before
	/// returning.
	/// </summary>
	public Transform[] starPositions;
	
	public AudioClip SND_ID_BONUS_POP_STAR;
	/// <summary>
	/// Replaced by one of the tier arrays in ChooseStars, and indexed by combo number minus one.
	/// </summary>
	public UISprite[] comboStars;
	public UISprite[] comboStarsBronze;
	public UISprite[] comboStarsSilver;
	public UISprite[] comboStarsGold;
	public UISprite[] comboStarsDiamond;

	/// <summary>
	/// Indexed 0 to 3 in the order Bronze, Silver, Gold, Diamond, in parallel with progressBars.
	/// </summary>
	public UISprite[] bonusBars;
    public UISprite m_bonusBar;
    private UISprite m_watchHand;

	public Transform[] toScaleOnIpad = new Transform[0];	// transforms to scale if on ipad
	
	
	// sounds
	public AudioClip[] fillSounds;
	/// <summary>
	/// Holds the loop handle that SoundManager returns; it is passed back when the loop is
	/// restarted or stopped.
	/// </summary>
	private int m_tickSoundIndex = -1;
	
	public UILabel timeLabel;
	public UILabel scoreLabel;

	public Collider2D menuButton;

	public UIPanel watchPanel;	// assigned manually in the inspector
	public UIPanel movesPanel;	// assigned manually in the inspector
	
	public UILabel movesLabel;	// assigned manually in the inspector
	public UILabel movesLeft;	// assigned manually in the inspector

	// our internal storage
	private int currentColor = 0;

	// fand panel depth management
	private int m_initialDepth = 0;
	/// <summary>
	/// Invoked by BtnPausePressed and set through SetMenuCallback.
	/// </summary>
	private System.Action m_menuCallback = null;

    private int m_lastComboReached = 0;
	private int m_displayedTime;
    /// <summary>
    /// Every assignment rewrites the time label and redraws the watch, and that can start or stop
    /// the tick loop.
    /// </summary>
    private int DisplayedTime
	{
		get { return m_displayedTime; }
		set 
        {
            m_displayedTime = value;
		    timeLabel.text = value.ToString();
            UpdateWatch();
		}
	}

    private System.TimeSpan m_prevTime;
    private System.TimeSpan m_actualTime;

    private int m_displayedScore = 0;

	/// <summary>
	/// Zero-pads values from 0 to 9999 to five characters, so 42 becomes "00042". Values of 10000
	/// or more, and negative values, are shown unpadded.
	/// </summary>
	private int displayedScore {
		get { return m_displayedScore; }
		set {
            m_displayedScore = value;
			string scoreText = value.ToString();
			if ( value >= 100 && value <= 999 ) {
				scoreText = "00" + scoreText;
			} else if ( value >= 1000 && value <= 9999) {
				scoreText = "0" + scoreText;
			} else if ( value >= 10 && value <= 99) {
				scoreText = "000" + scoreText;
			} else if ( value >= 0 && value <= 9) {
				scoreText = "0000" + scoreText;
			}
			scoreLabel.text = scoreText;
		}
	}

	 
	/// <summary>
	/// Setting DisplayedTime here already runs UpdateWatch. m_watchHand is still null until Setup,
	/// so the hand rotation is skipped.
	/// </summary>
	void Start() {
		updateScoreAnimDuration = Vars.i.GetFloat("game_top_bar_update_score_duration");
		xtraTimeAnimDuration = Vars.i.GetFloat("game_top_bar_added_time_duration");
        DisplayedTime = 60;
		// Keeps the starting depth so that pause and resume can offset from it and then restore
		// it.
		m_initialDepth = panel.depth;

        // if we're on iPhone (not iPad) then scale down these UI elements
        if (!ResolutionHelper.IsIPadArea())
        {
            // Each transform is scaled by 0.89 when the screen is not in the iPad area.
            foreach (var item in toScaleOnIpad)
            {
                item.localScale = item.localScale * 0.89f;
            }
        }

	    m_tickSound = Resources.Load("Sounds/time-ticking") as AudioClip;
	}
	
	/// <summary>
	/// Only changes the root panel's alpha, so child objects stay active and keep their state.
	/// </summary>
	public bool visible {
		set {
			
			if ( value ) {
				panel.alpha = 1f;
			} else {
				panel.alpha = 0f;
			}

		}
	}
	
    private UIPanel[] _panels;    
    private UIPanel _panel;

    /// <summary>
    /// Looked up lazily because SceneGotResumed or visible may run before Start.
    /// </summary>
    private UIPanel panel
    {
        get
        {
		    if (_panel == null)
            {
			    _panel = GetComponent<UIPanel>();
		    }
		    return _panel;
        }
    }

	/// <summary>
	/// The child panels are collected on first use, and every one of them gets the same depth.
	/// </summary>
	int panelDepth {
		set {
			
			if ( _panels == null ) {
				_panels = GetComponentsInChildren<UIPanel>();
			}
			
			foreach ( UIPanel p in _panels ) {
				p.depth = value;
			}
		}
	}

    private ZENLALIA.StarType m_starType;
    private string m_smallStarSpriteName;
    private bool m_isTimed;

	/// <summary>
	/// m_starType must be set before ChooseBonusBar and ChooseStars, because both switch on it.
	/// m_maxStars is the divisor for the progress fill in UpdateProgress.
	/// </summary>
	public void Setup (int _maxStars, ZENLALIA.StarType _starType, bool _isTimed)
	{
        m_maxStars = _maxStars;
		m_starType = _starType;
        m_smallStarSpriteName = string.Format("star_{0}_small", m_starType.ToString().ToLowerInvariant());
		m_isTimed = _isTimed;

        ChooseBonusBar();
        // The hand is found at the path Watch/stopWatch/hand below this object.
        m_watchHand = this.gameObject.transform.FindChild("Watch").FindChild("stopWatch").FindChild("hand").GetComponent<UISprite>();

		ChooseStars();
		SetupVisuals();
		PositionPauseButton(_isTimed);
	}

    private bool m_tickSoundPlaying = false;
    private AudioClip m_tickSound = null;

    /// <summary>
    /// Does nothing while inactive or already playing. The flag therefore marks a loop that
    /// SetActive may later suspend or resume.
    /// </summary>
    public void PlayTickSound()
    {
        if (m_tickSoundPlaying == false && m_active == true)
        {
            m_tickSoundPlaying = true;
            m_tickSoundIndex = SoundManager.instance.PlaySoundLoop(m_tickSound, m_tickSoundIndex);
        }
    }

    /// <summary>
    /// Skipped while inactive; SetActive has already stopped the loop then, and the flag stays true
    /// so the loop resumes when active again.
    /// </summary>
    public void StopTickSound()
    {
        if (m_tickSoundPlaying == true && m_active == true)
        {
            SoundManager.instance.StopSoundLoop(ref m_tickSoundIndex);
            m_tickSoundPlaying = false;
        }
    }

    /// <summary>
    /// Untimed levels shift the Pause button 10 units left in local space.
    /// </summary>
    private void PositionPauseButton (bool _isTimed)
    {
        // Move pause button over a little bit if the level isn't timed
        if (!_isTimed)
        {
            Transform _staticTransform = transform.FindChild("Static").transform;
            Transform _pauseTransform = _staticTransform.FindChild("Pause");
            Vector3 _localPos = _pauseTransform.localPosition;
            _localPos.x -= 10;
            _pauseTransform.localPosition = _localPos;
        }
    }

	private void ChooseStars ()
	{
		switch (m_starType)
		{
		case StarType.Bronze:
			comboStars = comboStarsBronze;
			break;
		case StarType.Silver:
			comboStars = comboStarsSilver;
			break;
		case StarType.Gold:
			comboStars = comboStarsGold;
			break;
		case StarType.Diamond:
			comboStars = comboStarsDiamond;
			break;
		}
	}

    /// <summary>
    /// After choosing by tier, all bonus bars are hidden and only the chosen one is shown again. If
    /// the tier matches no case, the previous fields are kept.
    /// </summary>
    private void ChooseBonusBar()
    {
        switch (m_starType)
        {
            case StarType.Bronze:
                m_bonusBar = bonusBars[0];
                progressBar = progressBars[0];
                break;

            case StarType.Silver:
                m_bonusBar = bonusBars[1];
                progressBar = progressBars[1];
                break;

            case StarType.Gold:
                m_bonusBar = bonusBars[2];
                progressBar = progressBars[2];
                break;

            case StarType.Diamond:
                m_bonusBar = bonusBars[3];
                progressBar = progressBars[3];
                break;
        }

        // disable all bonus bars and just use the one we need for this level.
        for (int i=0; i<bonusBars.Length; ++i)
            bonusBars[i].gameObject.SetActive(false);

        m_bonusBar.gameObject.SetActive(true);
    }

	/// <summary>
	/// Timed levels hide the moves panel, and untimed levels hide the watch. Both use alpha, so the
	/// objects stay active.
	/// </summary>
	private void SetupVisuals()
	{
		if (m_isTimed)
		{
            movesPanel.alpha = 0;
        }
		else
		{
            watchPanel.alpha = 0;
        }
    }

    /// <summary>
    /// The fill is 1 minus the time over 60. At 45 seconds the fill is 0.25, and the hand turns -90
    /// degrees. At 3 seconds the sprite switches to colorNames[1] and the tick loop starts.
    /// </summary>
    private void UpdateWatch()
    {
        if (DisplayedTime < 5)
        {
            currentColor = 1;
            PlayTickSound();
        }
        else
        {
            currentColor = 0;
            StopTickSound();
        }

	    clock.fillAmount = 1f - (DisplayedTime / 60.0f);
        clock.spriteName = colorNames[currentColor];

        if (m_watchHand != null)
        {
            m_watchHand.transform.localRotation = Quaternion.Euler(0, 0, -(clock.fillAmount * 360));
        }
    }

    #region SCORE

    private float prevScore = 0f;
	private float actualScore = 0f;

	private float updateScoreAnimDuration;
	private float updateScoreAnimCounter;

	private float xtraTimeAnimDuration;
	private float xtraTimeAnimCounter;

    /// <summary>
    /// The previous value is kept as the start point for the CustomUpdateTime tween. The label
    /// jumps to the new time right away; Convert rounds the seconds to the nearest value, with ties
    /// going to even, so 4.5 becomes 4.
    /// </summary>
    public void UpdateTime(System.TimeSpan newTime)
    {
        m_prevTime = m_actualTime;
        m_actualTime = newTime;

        DisplayedTime = Convert.ToInt16(m_actualTime.TotalSeconds);
    }

    /// <summary>
    /// A lower score first tints the label light red and then back to white over the score
    /// duration. Any change restarts the count tween, and the name-based StopCoroutine works
    /// because the coroutine is also started by name.
    /// </summary>
    public void UpdateScore (float score)
	{
		if (score != actualScore) {
		
			if ( score < actualScore ) {
				
				Color toColor = new Color(1f,0.66f,0.66f,1f);
				Anims.Perform(new Anims.Action[] {
					new Anims.ActionEase( new Anims.TintTo(updateScoreAnimDuration/2f, toColor),Interpolation.type.SineOut ),
					new Anims.ActionEase( new Anims.TintTo(updateScoreAnimDuration/2f, Color.white),Interpolation.type.SineIn )},scoreLabel );
				
			}
			
			prevScore = actualScore;
			actualScore = score;

            StopCoroutine("CustomUpdateScore");
            StartCoroutine("CustomUpdateScore");
        }
	}

    public void UpdateMovesLabel(int currMove, int maxMoves)
    {
        movesLabel.text = currMove.ToString();
        movesLeft.text = maxMoves.ToString();
    }

    private bool isBlinking = false;

    public void StartBlinking()
    {
        if (isBlinking == true)
        {
            return;
        }

        Anims.Perform(new Anims.Blink(4f, 4), timeLabel);
        isBlinking = true;
    }

    public void StopBlinking()
    {
        if (isBlinking == false)
        {
            return;
        }

        isBlinking = false;
        Anims.CancelAndFinish(timeLabel.GetComponent<Anims>()); 
    }

    /// <summary>
    /// Tweens from the score currently shown, not from prevScore, so a restart mid-animation
    /// continues from the visible value. The label is written only when the rounded value changes,
    /// and the final assignment lands it exactly on actualScore.
    /// </summary>
    private IEnumerator CustomUpdateScore()
    {
        updateScoreAnimCounter = 0;
        var fromScore = displayedScore;

        while (updateScoreAnimCounter < updateScoreAnimDuration)
        {
            updateScoreAnimCounter += Time.deltaTime;

            float newScore = Interpolation.Interpolate(fromScore,
                actualScore, updateScoreAnimDuration,
                updateScoreAnimCounter, Interpolation.type.SineInOut);

            
            
            if (Mathf.RoundToInt(newScore) != displayedScore)
            {
                displayedScore = Mathf.RoundToInt(newScore);
            }
            yield return null;
        }

        displayedScore = Mathf.RoundToInt(actualScore);
        updateScoreAnimCounter = 0;
    }

    /// <summary>
    /// Tweens the shown time from the previous to the current time. If m_prevTime drops below the
    /// snapshot during the tween, the start point moves down with it.
    /// </summary>
    private IEnumerator CustomUpdateTime()
    {
        xtraTimeAnimCounter = 0;
        var pastPrevTime = m_prevTime;

        while (xtraTimeAnimCounter < xtraTimeAnimDuration)
        {
            xtraTimeAnimCounter += Time.deltaTime;
            if (m_prevTime < pastPrevTime)
            {
                pastPrevTime = m_prevTime;
            }
            
            float newTime = Interpolation.Interpolate(
                Convert.ToSingle(pastPrevTime.TotalSeconds), 
                Convert.ToSingle(m_actualTime.TotalSeconds), 
                xtraTimeAnimDuration,
                xtraTimeAnimCounter, 
                Interpolation.type.SineInOut);



            if (Mathf.RoundToInt(newTime) != DisplayedTime)
            {
                DisplayedTime = Mathf.RoundToInt(newTime);
            }
            yield return null;
        }

        DisplayedTime = Mathf.RoundToInt(Convert.ToSingle(m_actualTime.TotalSeconds));
        xtraTimeAnimCounter = 0;
    }

    private int m_maxStars = 0;
    /// <summary>
    /// The whole part of the progress is the number of combos reached, so 2.7 means 2. Each combo
    /// above m_lastComboReached activates its star, scales it, flies it through the star positions,
    /// spins it and plays the pop sound and fillSounds[combo - 1].
    /// </summary>
    public void UpdateProgress(float _starProgress)
    {
		int _comboReached = (int)Math.Floor(Convert.ToDouble(_starProgress));

        if (_comboReached > m_lastComboReached)
        {
            while (m_lastComboReached < _comboReached)
            {
            m_lastComboReached++;

			if (m_lastComboReached > 0)
			{
				comboStars[m_lastComboReached - 1].gameObject.SetActive(true);
				Anims.Perform(new Anims.Action[] {
                    new Anims.ActionEase( new Anims.ScaleTo(Vars.i.GetFloat("game_top_bar_new_combo_step_1_duration"), Vector3.one*4f),Interpolation.type.SineOut ),
					new Anims.ActionEase( new Anims.ScaleTo(Vars.i.GetFloat("game_top_bar_new_combo_step_2_duration"), Vector3.one*0.4f),Interpolation.type.SineIn ),
					}, comboStars[m_lastComboReached - 1]);

				SoundManager.instance.PlaySoundOnce(SND_ID_BONUS_POP_STAR);
                SoundManager.instance.PlaySoundOnce(fillSounds[m_lastComboReached - 1]);

				var pastPos = comboStars[m_lastComboReached - 1].transform.localPosition;
				comboStars[m_lastComboReached - 1].transform.localPosition = starPositions[0].localPosition;

                Anims.Perform(new Anims.Action[] {
                    new Anims.ActionEase( new Anims.MoveTo(Vars.i.GetFloat("game_top_bar_new_combo_step_1_duration"),starPositions[1].localPosition),Interpolation.type.SineOut ),
                    new Anims.ActionEase( new Anims.MoveTo(Vars.i.GetFloat("game_top_bar_new_combo_step_2_duration"),pastPos),Interpolation.type.SineIn )
                }, comboStars[m_lastComboReached - 1]);

                Anims.Perform( new Anims.Action[]{
                    new Anims.Delay(Vars.i.GetFloat("game_top_bar_new_combo_step_1_duration")),
                    new Anims.ActionEase( new Anims.RotateBy(Vars.i.GetFloat("game_top_bar_new_combo_step_2_duration"), -360f),Interpolation.type.SineIn )
                }, comboStars[m_lastComboReached - 1] );
			}
            }
			
		}
		
		// The bar fills to the progress over the maximum number of stars. With 3 stars and a
		// progress of 2.7 it tweens to 0.9.
		float fillAmount = (1f / m_maxStars);

		Anims.Perform( new Anims.ActionEase(new Anims.FillTo(Vars.i.GetFloat("game_top_bar_new_combo_step_1_duration"),fillAmount*_starProgress),Interpolation.type.SineIn ), progressBar );

	}

    #endregion

	/// <summary>
	/// Pulses the clock's parent object and tweens the shown time from m_prevTime to m_actualTime,
	/// so UpdateTime is expected to hold the new total.
	/// </summary>
	public void AddBonusTime(float totalTime)
	{
        Anims.Perform(new Anims.Action[]{
            new Anims.ActionEase( new Anims.ScaleTo(Vars.i.GetFloat("game_top_bar_added_zoom_in_duration"),1.3f), Interpolation.type.SineIn),
            new Anims.ActionEase( new Anims.ScaleTo(Vars.i.GetFloat("game_top_bar_added_zoom_out_duration"),1f), Interpolation.type.SineOut)}, clock.transform.parent);
        StartCoroutine(CustomUpdateTime());
	}

	#region SCENE_CONTROLLER_CALLBACKS

	private bool m_active = true;
	/// <summary>
	/// Only a change in state while the tick flag is set touches the sound. The flag itself is left
	/// as it is, so PlayTickSound and StopTickSound keep matching the loop's real state.
	/// </summary>
	public void SetActive (bool _active)
	{
		// A running tick loop is halted while inactive and started again when active once more.
		if (m_tickSoundPlaying && m_active != _active)
		{
			if (_active)
				m_tickSoundIndex = SoundManager.instance.PlaySoundLoop(m_tickSound, m_tickSoundIndex);
			else
				SoundManager.instance.StopSoundLoop(ref m_tickSoundIndex);
		}
		m_active = _active;
	}
	
	public void Reset()
	{
		// displayedScore is set directly because UpdateScore(0) below does nothing when
		// actualScore is already 0.
		actualScore = prevScore = 0;
		displayedScore = 0;
        m_prevTime = m_actualTime = System.TimeSpan.FromSeconds(Vars.i.GetInt("starting_time"));

        xtraTimeAnimCounter = 0;
 
        updateScoreAnimCounter = 0;

        clock.fillAmount = 0;
        foreach (var item in comboStars)
        {
			item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(false);
        }
        // The combo count is cleared before UpdateProgress(0), so no star animates and the bar
        // tweens to empty.
        m_lastComboReached = 0;
		UpdateScore(0);
        UpdateProgress(0);
	}
	
	public void SceneGotResumed ()
	{
		visible = true;
		// If Start has not run yet, the initial depth is captured here instead.
		if ( m_initialDepth == 0 ) {
			m_initialDepth = panel.depth;
		}

		panelDepth = m_initialDepth;

		EnableButton();
	}
	
	public void SceneGotPaused (bool showTopui , bool wasBecauseFocusLost)
	{
		visible = showTopui;

		if ( showTopui == true ) {

			// The panels are raised above the pause layer: by 50 when focus was lost, and by 20
			// otherwise.
			panelDepth = m_initialDepth + (wasBecauseFocusLost == true ? 50 : 20);
			
		}

    }

	public void SetMenuCallback(System.Action cb) {
		m_menuCallback = cb;
	}

	#endregion

	public void EnableButton()
	{
		menuButton.enabled= true;
    }
    
	public void DisableButton()
	{
		menuButton.enabled = false;
    }

    public void BtnPausePressed()
	{
		m_menuCallback();
    }
    
}
