/*
 * Runs the results screen for a session's list of game results. ShowResults stores the session
 * providers, then Initialize finds the two result views by scene object name and hands them their
 * data. CommonResults gets the title, context and share action, and CompositeResults gets the full
 * result list and starts its animations at once. Input is off during that setup and back on
 * afterwards. ShowOnOtherPanel moves both views along z when another panel is shown.
 */
using System.Collections.Generic;

public class ChallengeGameResultScene : GameSessionResult
{
	#region Components

	private StatusPanel m_statusPanel;
	private CommonResults m_commonResults;
	private CompositeResults m_compositeResults;

	#endregion


	#region Members

	private ZENLALIA.IProgressStatsProvider m_progressStatsProvider;
	private ZENLALIA.SessionState m_sessionState;
	private ZENLALIA.IPlaySessionInfoProvider m_sessionInfo;
	private UnityEngine.Vector3 m_statusPanelToPosition;

	public UnityEngine.AudioClip[] starSounds;

	#endregion

    private void Awake()
    {
        SetUpWideScreen(this.gameObject, "ChallengeResultsScene");
        OnSceneStarted();
        base.Awake();
    }

    protected override void OnSceneReady()
    {
        var options = new StatusPanelOptions(_results:true);
        StatusPanelManager.CreatePanel(options);
    }

    private void SetupReferences()
	{
		// Find returns null for a missing name and the GetComponent call then throws, so the scene
		// must hold objects named exactly like these two.
		m_commonResults = UnityEngine.GameObject.Find("common-results").GetComponent<CommonResults>();
		m_compositeResults = UnityEngine.GameObject.Find("composite-results").GetComponent<CompositeResults>();
	}

	private void Initialize()
	{
        SetupReferences();

		// Both the title and the analytics context come from the mode of the first result only, so
		// an empty result list throws here.
		m_commonResults.Initialize(
            GetResultsTitle(SessionResults), 
            SessionResults[0].mode.ToString(), 
            new ValleRia.Actions.DelegateAction(FbButtonnTapped)
        );

		// The buttons stay disabled through the composite setup; ShowResults turns them back on
		// with ActivateInput after this method returns.
		m_commonResults.SetButtonsActive(false);

		m_compositeResults.Initialize(
			SessionResults, 
			StateChange, 
			m_progressStatsProvider, 
			m_sessionState, 
			m_sessionInfo, 
            ForwardAction,
            new ValleRia.Actions.DelegateAction(OnResultsShown)
		);

		ShowStatusPanel();
	}

    private string GetResultsTitle(IList<GameResultInfo> _results)
    {
        var title = string.Empty;

        // Only CustomWorkout gets its own title; DailyBoost and every other mode use the
        // DailyBoost text key.
        switch(_results[0].mode) 
        {
            case ZENLALIA.PlaySessionMode.DailyBoost:
                title = TextManager.Translate("titleResultsDailyBoost");
                break;
            case ZENLALIA.PlaySessionMode.CustomWorkout:
                title = TextManager.Translate("titleResultsCustomWorkout");
                break;
            default:
                title = TextManager.Translate("titleResultsDailyBoost");
                break;
        }

        return title;
    }

	public void ShowResults(
		IList<GameResultInfo> _results, 
		ZENLALIA.SessionStateChange _stateChange, 
		ZENLALIA.IProgressStatsProvider _progressStatsProvider, 
		ZENLALIA.SessionState _sessionState, 
		ZENLALIA.IPlaySessionInfoProvider _sessionInfo
	)
	{
		Setup(_results, _stateChange);
        m_progressStatsProvider = _progressStatsProvider;
		m_sessionState = _sessionState;
		m_sessionInfo = _sessionInfo;
		// On the first call the view references are still null, because they are only found inside
		// Initialize, which is why both input methods check for null.
		DeactivateInput();
		Initialize();
		ActivateInput();
	}

	private void ShowStatusPanel()
	{
	}

	protected override void ActivateInput()
	{
		isTouchEnabled = true;

		if (m_commonResults != null)
		{
			m_commonResults.SetButtonsActive(true);
		}
	}

	protected override void DeactivateInput()
	{
		isTouchEnabled = false;

		if (m_commonResults != null)
		{
			m_commonResults.SetButtonsActive(false);
		}
	}

	protected override void ShowOnOtherPanel(bool _show)
	{
		var compositeResultsObject = m_compositeResults.gameObject;
		var commonResultsObject = m_commonResults.gameObject;

		// When _show is false the composite view goes to local z 2 and the common view to z 1;
		// when it is true both return to 0.
		var optionsViewZOffset = _show ? 0.0f : 2.0f;
		var animViewZOffset = _show ? 0.0f : 1.0f;

		// localPosition returns a copy, so each position is read, its z changed and the whole
		// vector assigned back, which keeps x and y unchanged.
		var compositeResultsObjectTransform = compositeResultsObject.transform.localPosition;
		compositeResultsObjectTransform.z = optionsViewZOffset;
		compositeResultsObject.transform.localPosition = compositeResultsObjectTransform;

		var commonResultsObjectTransform = commonResultsObject.transform.localPosition;
		commonResultsObjectTransform.z = animViewZOffset;
		commonResultsObject.transform.localPosition = commonResultsObjectTransform;
	}
}
