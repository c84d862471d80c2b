/*
 * Plays the detailed results animation for a session and leads the player onward. Awake finds the
 * token, XP and per-skill rollers and sliders by scene name and prepares them. Initialize hands
 * them, with the session data, to a ResultsActionProvider whose action sequence starts at once;
 * the same call submits the summed score to leaderboards, processes achievements and sets
 * per-skill tooltip variables. ShowButtons, given to the provider as its callback, slides the
 * forward button in, and tapping it slides it out and then runs the forward action.
 */
using System.Collections.Generic;
using UnityEngine;

using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Utils;

public class CompositeResults : MonoBehaviour
{
	#region Members

	private IList<GameResultInfo> m_gameResultInfo;
	private SessionStateChange m_stateChange;
	private SessionState       m_sessionState;
	private IPlaySessionInfoProvider m_sessionInfo;
	private IProgressStatsProvider m_progressStatsProvider;
	private ResultsActionProvider m_actionProvider;
    private ValleRia.Actions.IAction m_forwardAction;

    private ValleRia.Actions.IAction m_onResultsShown;

    private ValleRia.Actions.IAction m_playAnimsAction;

	private RollerPanel m_tokenRoller;
	private RollerPanel m_xpRoller;
	private RollerPanel[] m_skillRollers;
	private SkillSlider[] m_skillSliders;
	private Transform m_forwardButton;
	private UILabel m_forwardButtonLabel;
	private UISprite m_forwardButtonCont;
    private bool m_closing;

	#endregion

	#region Mono

    private void Awake()
    {
        // Order matters: SetupReferences sizes the skill arrays and finds the button parts that
        // SetupHandlers and the later initialize calls use.
        SetupReferences();
        SetupHandlers();
        InitializeRollers();
        InitializeSkillSliders();
        InitializeSkillRollers();
        // A placeholder, so FastForward has an action to call before StartShowingResults replaces
        // it.
        m_playAnimsAction = new ValleRia.Actions.NullAction();
    }

    #endregion Mono

	#region Initialization

    public void Initialize(
        IList<GameResultInfo> _gameResultInfo, 
        SessionStateChange _stateChange, 
        IProgressStatsProvider _statsProvider, 
        SessionState _sessionState,
        IPlaySessionInfoProvider _sessionInfo, 
        ValleRia.Actions.IAction _forwardAction,
        ValleRia.Actions.IAction _onResultsShown
    )
    {
        m_gameResultInfo = _gameResultInfo;
        m_stateChange = _stateChange;
        m_sessionState = _sessionState;
        m_sessionInfo = _sessionInfo;
        m_progressStatsProvider = _statsProvider;
        m_forwardAction = _forwardAction;
        m_onResultsShown = _onResultsShown;

        // The provider gets its rollers, sliders and callbacks before StartShowingResults asks it
        // for the animation sequence.
        m_actionProvider = new ResultsActionProvider(m_gameResultInfo, m_stateChange, _statsProvider, _sessionState);
        SetupResultsActionProvider();
        StartShowingResults();
        SubmitLeaderboards();
        ProcessAchievements();
        SetupTooltipVars();
    }

    private void SetupReferences()
	{
		m_tokenRoller = GameObject.Find("tokens_roller_92").GetComponent<RollerPanel>();
		m_xpRoller = GameObject.Find("xp_roller_92").GetComponent<RollerPanel>();

		SetupSkillIndicatorsReferences();

		m_forwardButton = GameObject.Find("ButtonPlay").transform;
		m_forwardButtonLabel = m_forwardButton.transform.Find("Label").GetComponent<UILabel>();
		m_forwardButtonCont = m_forwardButton.transform.FindChild("Button").GetComponent<UISprite>();
	}

	private void SetupSkillIndicatorsReferences()
	{
		// Index i of both arrays belongs to the i-th skill of MinigameInfo.AllSkills, in the order
		// that list is enumerated.
		var skills = MinigameInfo.AllSkills;

		var count = 0;
		m_skillRollers = new RollerPanel[skills.Count];
		m_skillSliders = new SkillSlider[skills.Count];

		foreach (string skill in skills)
		{
			// For a skill named X the lookups are skill-indicator_X, then its children
			// skill_X_roller and skill_X_slider; a missing indicator object makes the next
			// FindChild line throw.
			var skillIndicatorObjectID = string.Format("skill-indicator_{0}", skill);

			var skillIndicatorObject = GameObject.Find(skillIndicatorObjectID);

			var rollerPanelObjectID = string.Format("skill_{0}_roller", skill);
			m_skillRollers[count] = skillIndicatorObject.transform.FindChild(rollerPanelObjectID).GetComponent<RollerPanel>();

			var skillSliderObjectID = string.Format("skill_{0}_slider", skill);
			m_skillSliders[count] = skillIndicatorObject.transform.FindChild(skillSliderObjectID).GetComponent<SkillSlider>();

			count++;
		}
	}

	private void SetupResultsActionProvider()
	{
		m_actionProvider.ShowButtonsCallback = ShowButtons;
		m_actionProvider.OnResultsShown = m_onResultsShown;
        m_actionProvider.XpRoller = m_xpRoller;
        m_actionProvider.TokenRoller = m_tokenRoller;
        m_actionProvider.SkillRollers = m_skillRollers;
        m_actionProvider.SkillSliders = m_skillSliders;
    }

	private void InitializeRollers()
	{
		m_xpRoller.Initialize();
		m_tokenRoller.Initialize();
	}

	private void InitializeSkillRollers()
	{
		for (var i = 0; i < m_skillRollers.Length; ++i)
		{
			m_skillRollers[i].Initialize();
		} 
	}

	private void InitializeSkillSliders()
	{
		for (var i = 0; i < m_skillSliders.Length; ++i)
		{
			m_skillSliders[i].Initialize();
		} 
	}

	private void SetupTooltipVars()
	{
		foreach (string category in MinigameInfo.AllSkills)
		{
			var skillDevelopment = GetSkillIndexDevelopment(category);

            string indexDevelopment = TooltipConsts.Vars.GetSkillIndexDevelopmentID(skillDevelopment.First, skillDevelopment.Second);

            // The diff is absolute, so an index going from 40 to 47 or from 47 to 40 gives 7
            // either way; the sign is not in this value.
            int indexDevelopmentDiff = System.Math.Abs(skillDevelopment.Second - skillDevelopment.First);

			// SetVars gets a flat list of name and value pairs; for skill X with indices 40 then
			// 47 it gets skill_index_X as 47 and skill_index_diff_X as 7, and skill_category is
			// passed again for every skill.
			var vars = new string[]
			{
				"skill_category", category,
				string.Format("skill_index_{0}", category), skillDevelopment.Second.ToString(),
				string.Format("skill_index_development_{0}", category), indexDevelopment,
                string.Format("skill_index_diff_{0}", category), indexDevelopmentDiff.ToString(),
			};

			TooltipMgr.Instance.SetVars(vars);
		}
	}

	private Pair<int, int> GetSkillIndexDevelopment(string _category)
	{
		// First holds the index from the session's initial snapshot, and Second holds the current
		// index from the stats provider.
		int initialSkillIndex = m_sessionState.InitialSnapshot.CategoryIndices[_category];
		int currentSkillIndex = m_progressStatsProvider.GetCategorySkillIndex(_category);

		return new Pair<int, int>(initialSkillIndex, currentSkillIndex);
	}

	private void SetupHandlers()
	{
		var forwardButtonSprite = m_forwardButtonCont.GetComponent<UIButton>();
		forwardButtonSprite.onTouchOff.Add(new EventDelegate(this, "OnForwardButtonTouchedOff"));
	}

	#endregion

	#region Global Events

	private void OnForwardButtonTouchedOff()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
        HideButtonsAndClose();
        // The analytics call uses the mode of the first result only.
        ZENLALIAAnalytics.instance.FinishCompositeSession(this.m_gameResultInfo[0].mode);
    }

	#endregion

	#region Results

	public void StartShowingResults()
	{
		m_playAnimsAction = m_actionProvider.GetActionForCompositeGameResults(m_sessionInfo);
        m_playAnimsAction.Execute();
	}

	public void FastForward()
	{
		m_playAnimsAction.FastForward(true);
    }

	private void ShowButtons()
	{
		var animDuration = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");

		float centeredPosition = ResolutionHelper.IsLandscape() ? (ResolutionHelper.halfScreenWidth) : (ResolutionHelper.currentScreenWidth / 2f);
		var targetPosition = new Vector3(centeredPosition, m_forwardButton.transform.localPosition.y, m_forwardButton.transform.localPosition.z);

		// The button starts one sprite width right of its target and eases back with BackIn; with
		// a 200 unit wide sprite and a center of 512 it starts at x 712.
		m_forwardButton.transform.localPosition = targetPosition + m_forwardButtonCont.CalculateBounds().size.x * Vector3.right;
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(animDuration, targetPosition), Interpolation.type.BackIn), m_forwardButton);

		// The collider is enabled at once, so the button takes touches while it is still sliding
		// in.
		m_forwardButtonCont.GetComponent<BoxCollider2D>().enabled = true;
    }

    private void HideButtonsAndClose()
    {
        // m_closing makes the closing slide and the forward action run at most once per component,
        // however often the button is tapped.
        if (m_closing)
        {
            return;
        }

        m_closing = true;

        var animDuration = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");

        // The parent of the button sprite slides right by the sprite's width, the reverse of the
        // entry slide, and ClosingAnimOver is scheduled after the same duration.
        Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(animDuration, m_forwardButtonCont.CalculateBounds().size.x * Vector3.right), Interpolation.type.SineIn), m_forwardButtonCont.transform.parent);
        Anims.PerformAfterDelay(new Anims.Callback(ClosingAnimOver), this.gameObject, animDuration);
    }

    private void ClosingAnimOver()
    {
        // With no forward action set, only a debug message is logged.
        if (m_forwardAction != null)
        {
            m_forwardAction.Execute();
        }
        else
        {
            SW.Logger.Debug("FreePlayMenuScene : No action defined", null);
        }
    }

    private void SubmitLeaderboards()
    {
        var xp = 0;

        // XP is the plain sum of every result's score: scores of 120, 80 and 50 submit 250, and an
        // empty list submits 0.
        for (int i = 0; i < m_gameResultInfo.Count; i++)
        {
            xp += m_gameResultInfo[i].score;
        }

        ActionFactory.CreateSubmitWorkoutLeaderboards(xp).Execute();
    }

    private void ProcessAchievements()
    {
        ActionFactory.CreateProcessWorkoutAchievements().Execute();
    }
    #endregion Results
}
