/*
 * Runs a results screen for one finished minigame. ShowResults stores the stats provider, session
 * state and session info, turns input off, and passes the single result to the base Setup.
 * Initialize then plays the intro, finds the common and single result panels by scene object name,
 * and gives them delegate actions that call back into this object. Both input toggles also switch
 * the common panel's buttons, but only once that panel has been found. A status panel is created
 * when the scene is ready, and only in quick game mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Core;
using ValleRia.Actions;
using ZENLALIA;
using ZENLALIA.Perks;
using ZENLALIA.Flow;

public class FreePlayResult: GameSessionResult {

	CommonResults m_commonResults;
	SingleResults m_singleResults;

	IProgressStatsProvider m_progressStatsProvider;
	SessionState m_sessionState;
	IPlaySessionInfoProvider m_sessionInfo;

    public AudioClip[] starSounds;

    
    void Awake() {
		// The wide-screen setup and OnSceneStarted run before base.Awake.
		SetUpWideScreen(gameObject, "FreePlayResultsScene");
		OnSceneStarted();
        base.Awake();
    }

	protected override void OnSceneReady() {
		if (ShouldCreateStatusPanel()) {
			StatusPanelManager.CreatePanel(new StatusPanelOptions(true));
		}
	}

	bool ShouldCreateStatusPanel() {
		IPlaySessionInfoProvider sessionInfoProvider = ValleRia.Application.ServicesByType.GetService<IPlaySessionInfoProvider>();
		// QuickGame is the only mode that returns true.
		switch (sessionInfoProvider.SessionMode) {
		case PlaySessionMode.QuickGame:
			return true;
		default:
			return false;
		}
	}

	void SetupReferences() {
		// Both named objects must exist in the scene. If one is missing, Find returns null and the
		// GetComponent call fails.
		m_commonResults = GameObject.Find("common-results").GetComponent<CommonResults>();
		m_singleResults = GameObject.Find("single-results").GetComponent<SingleResults>();
	}
	
	void Initialize() {
			ZENLALIA.Flow.ActionFactory.CreatePlayIntro(SND_RESULTS, true, 0f).Execute();
			SetupReferences();
			
			// The title is the minigame's display name, upper-cased. The share tap is routed to
			// FbButtonnTapped. The buttons stay inactive until ActivateInput runs.
			m_commonResults.Initialize(MinigameInfo.GetName(GetInfo().gameId).ToUpperInvariant(), GetInfo().gameId, new DelegateAction(() => { FbButtonnTapped(); }));
			m_commonResults.SetButtonsActive(false);
			// Passes the providers stored by ShowResults, so these fields must be set before
			// Initialize is called.
			m_singleResults.Initialize(new List<GameResultInfo>{GetInfo()}, m_progressStatsProvider, m_sessionState, m_sessionInfo,
			                         new DelegateAction(() => { BackAction.Execute(); }),
			                         new DelegateAction(() => { ForwardAction.Execute(); }),
			                         new DelegateAction(() => { OnResultsShown(); }));
	}

	//entry point for this screen
	public void ShowResults(GameResultInfo _results, IProgressStatsProvider _statsProvider, SessionState _sessionState, IPlaySessionInfoProvider _sessionInfo) {
			m_progressStatsProvider = _statsProvider;
			m_sessionState = _sessionState;
			m_sessionInfo = _sessionInfo;

			// On the first call m_commonResults is still null, so only isTouchEnabled changes.
			// Initialize turns the buttons off afterwards.
			DeactivateInput();
			// Setup receives the result before Initialize, because Initialize calls GetInfo, which
			// reads SessionResults[0].
			Setup(new List<GameResultInfo>{_results}, null);
			Initialize();

			ShowAppliedEffectsDuringMinigame();
	}


	void ShowAppliedEffectsDuringMinigame() {
        IList<PerkEffectPair> appliedEffects = ValleRia.Application.ServicesByType.GetService<IPerkEffectExecutionHelper>().EffectsAppliedInLastMinigame;

        // Each applied pair becomes a PerkExecutionEvent made from its perk id and effect type. An
        // empty list shows nothing.
        foreach (var effect in appliedEffects)
        {
            ShowAppliedPerk(new PerkExecutionEvent(effect.PerkID, effect.Effect.EffectType));
        }
	}

	GameResultInfo GetInfo() {
		return SessionResults[0];
	}

	int EarnedTokens {
		get {
			// Counts the "tokens" resource in the first result's diffState.
			return GetInfo().diffState.GetResourceCount("tokens");
		}
	}

	string GameID {
		get {
			return GetInfo().gameId;
		}
	}
	
	protected override void ActivateInput() {
		isTouchEnabled = true;
		if (m_commonResults != null) {
			m_commonResults.SetButtonsActive(true);
		}
	}
	
	protected override void DeactivateInput() {
		isTouchEnabled = false;
		if (m_commonResults != null) {
			m_commonResults.SetButtonsActive(false);
		}
	}
	
	/// <summary>
	/// Only the z of each panel's local position changes; x and y are kept. With _show false the
	/// single panel moves to z 2 and the common panel to z 1. With _show true both return to z 0.
	/// </summary>
	protected override void ShowOnOtherPanel(bool _show) {
		GameObject singlePanel = m_singleResults.gameObject;
		GameObject commonPanel = m_commonResults.gameObject;
		
		float newPanelZ = (_show) ? 0: 2;
		float newButtonZ = (_show) ? 0: 1;
		{
			Vector3 lp = singlePanel.transform.localPosition;
			lp.z = newPanelZ;
			singlePanel.transform.localPosition = lp;
		}
		{
			Vector3 lp = commonPanel.transform.localPosition;
			lp.z = newButtonZ;
			commonPanel.transform.localPosition = lp;
		}
	}
}
