/*
 * Runs the quick-game selection menu: a horizontal NGUI scroll list with one card per minigame
 * plus a trailing "more games" card, a pagination wheel with dots, a title plaque, a stats button
 * and an optional stats panel. Start builds the cards and pagination in Initialize, then restores
 * focus and enables touch. OnSceneReady registers listeners and timers, and expects the card array
 * to exist by then. Press, drag and release relays from each card feed m_isDragging and
 * SnapToCurrentPage, which keeps m_currentGameIndex, the static s_lastGameIndex, the title, the
 * stats plaque and the card scales in sync. Transaction, energy and profile-panel events arrive
 * through notify.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using Brimenex.Core;
using ValleRia;
using ValleRia.Actions;

using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Events;
using ZENLALIA.Flow;
using ZENLALIA.Scenes;

using AnimType = Anims.Action;
using MGTypes = MiniGameTypes;
using ServicesByType = ValleRia.Application.ServicesByType;

public class FreePlayMenuScene : GraphicLayer, IScrollableScene
{
	/// <summary>
	/// Panel depths that ShowOnOtherPanel gives the instructions screen and sprocket while visible;
	/// HIDE_DEPTH pushes them all behind other panels when a profile panel is shown.
	/// </summary>
	private const int INSTR_SCREEN_DEPTH = 68;
	private const int INSTR_CANVAS_DEPTH = 41;
	private const int SPROCKET_BODY_DEPTH = 45;
	private const int HIDE_DEPTH = 11;

	/// <summary>
	/// Game ID given to the last card, which opens the confirmation panel instead of a minigame;
	/// compared against CurrentGameID to hide the stats plaque and title.
	/// </summary>
	private const string kMoreGamesID = "more_games";
	private const string kBetaUrl = "http://beta.example/signup";

	public UIGrid scrollGrid;
	public UIScrollView scrollView;
	private UICenterOnChild centerOnChild;

	public AudioClip SND_ID_SLIDER_MOVED;
	public AudioClip[] wheelSounds;
	public AudioClip SND_ID_MINI_GAME_SELECT;
	public FreePlayScrollItem miniGamePrefab;
	public FreePlayScrollMoreGames moreGamesPrefab;

	/// <summary>
	/// Holds one card per game ID plus one extra slot at the end for the "more games" card, so its
	/// length is always m_allGameIDs.Length + 1.
	/// </summary>
	private FreePlayScrollItem[] m_uiItems;
	public float itemWidth = 440f;

	public UISprite scrollingWheel;
	public UISprite lightPrefab;
	private UISprite[] m_paginationDots;

	public UIPanel scrollingWheelPanel;
	private Vector3 scrollingWheelPos;
	public UIPanel luckySpinPanel;
	private Vector3 luckySpinPos;
	public UISprite[] stars;

	public UIPanel titlePanel;
	public UISprite[] titleSprites;

	private MiniGameStats minigameStatsPanel;
	public UIPanel minigameStatsButton;

	public UIPanel m_solidBackground;
	public BoxCollider2D m_solidBGCollider;

	/// <summary>
	/// Upper bound on pagination dots; with more cards than this, several cards share one dot (see
	/// UpdatePaginationIndex).
	/// </summary>
	private const int m_maxPaginationDots = 11;
	/// <summary>
	/// Static, so it keeps its value when the scene is left and reopened within the same process;
	/// -1 means no game has been focused yet and GetMinigameIndexToScrollTo falls back to 0.
	/// </summary>
	private static int s_lastGameIndex = -1;

	private string[] m_allGameIDs;
	private int m_totalGames;
	private int m_totalPages;
	private int m_currentGameIndex;
	private int m_previousGameIndex;

	/// <summary>
	/// Set by the press handlers and cleared on release; pressedWheel also makes
	/// DragWheelWhileDragging play a wheel sound on every frame the list moves.
	/// </summary>
	private bool pressedWheel;
	private bool pressedPanel;
	private bool m_isDragging;

	// touch fix when playing
	public CircleCollider2D backArrowCollider;
	private GameObject m_backBtn;

	/// <summary>
	/// Read once in Awake and reused by ShowStatsPanel and HideStatsPanel for the background fade
	/// duration.
	/// </summary>
	private float m_slideDuration;
	private bool playSliderMovedSound;

	ValleRia.Tick.TickReceiver m_interval;
	EnergySource m_lastEnergySource;
	/// <summary>
	/// Captured before any layout so SnapToCurrentPage can put the grid back at this local position
	/// after each Reposition.
	/// </summary>
	Vector3 m_gridInitialPosition;

	void Awake()
	{ 
		// Builds the stats panel here already when the user has stats access, so ShowStatsPanel
		// can usually skip its loading-gear wait.
		SetUpWideScreen(this.gameObject, "FreePlayMenuScene");
		m_backBtn = GameObject.Find("ButtonBack");
		m_slideDuration = Vars.i.GetFloat("freeplay_stats_panel_travel_dur");

		m_gridInitialPosition = scrollGrid.transform.localPosition;

		// Touch stays filtered off until OnSceneReady installs the 600 ms filter; Initialize
		// separately sets isTouchEnabled.
		SetTouchFilter(new TouchFilter(false));

		if(ZENLALIALumHelper.Instance.UserHasAccessToStats() == true)
		{
			CheckCreateStatsPanel();
		}

		// touch settings, don't change, never
		scrollView.constrainOnDrag = true;
		// OnReleaseWheel restores exactly this factor after OnDragWheel raises it to 4.5, and
		// DragWheelWhileDragging uses it to scale the dial animation speed.
		scrollView.scrollWheelFactor = 0.75f;
	}

	protected override void OnSceneReady()
	{
		SetTouchFilter(new TouchFilter(TimeSpan.FromMilliseconds(600)));

		// Don't allow screen dimming because of gaming
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		StatusPanelManager.CreatePanel(new StatusPanelOptions(false));

		// Each card is both a listener target (AddListener) and a UIEventTrigger source
		// (AddItemListeners), so this loop needs the cards created by CreateGameListWithGames.
		for(int i = 0; i < m_uiItems.Length; i++)
		{
			m_uiItems[i].AddListener(this);
			AddItemListeners(m_uiItems[i]);
		}

		var historicalProvider = ServicesByType.GetService<IHistoricalMetricsProvider>();
		// The lucky spin button is destroyed for players with fewer than 4 completed quick game
		// sessions, e.g. 3 sessions removes it, 4 keeps it.
		if(historicalProvider.QuickGameSessionsComplete < 4)
		{
			var luckySpin = GameObject.Find("LuckySpinButton");
			GameObject.Destroy(luckySpin);
		}

		minigameStatsButton.GetComponent<StatsPanel>().AddListener(this);

		CheckShowTutorialOnOpen();

		ZENLALIA.PromoCampaigns.ZENLALIAPromoCampaigns.Instance.RequestOfferCampaigns();
		ZENLALIA.PromoCampaigns.ZENLALIAPromoCampaigns.Instance.RequestEventCampaigns();
		ZENLALIA.ACBIAPHelper.Instance.RequestIAPInfo();

		// Polls the energy source every 2 seconds; the receiver is removed in OnDestroy.
		m_interval = ValleRia.Tick.TickHelper.SetInterval(TimeSpan.FromSeconds(2), CheckRefreshEnergySource);

		m_lastEnergySource = ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
	}

	void CheckShowTutorialOnOpen()
	{
		ServicesByType.GetService<ZENLALIA.Flow.IGuidedGameFlow>().OnQuickGameOpened(this).Execute();
	}

	void CheckShowTutorialOnMinigameFocus()
	{
		// When the guided flow returns no action for the focused game, the petbot perk reward is
		// offered instead, so only one of the two can appear per focus change.
		var canShowExteralTutorial = ServicesByType.GetService<ZENLALIA.Flow.IGuidedGameFlow>().OnQuickGameMinigameFocus(CurrentGameID);
		if(canShowExteralTutorial != null)
			canShowExteralTutorial.Execute();
		else
			CheckGivePetbotReward();
	}

	void CheckCreateStatsPanel()
	{
		// Creates the panel only once; later calls are no-ops, which ShowStatsPanel relies on when
		// it calls this inside its loading sequence.
		if(minigameStatsPanel == null)
		{
			GameObject statsPrefab = Resources.Load<GameObject>("Prefabs/Panels/MiniGameStatsPanel");
			minigameStatsPanel = NGUITools.AddChild(transform.parent.gameObject, statsPrefab).GetComponent<MiniGameStats>();
			minigameStatsPanel.name = "MinigameStats";
			minigameStatsPanel.GetComponent<UIPanel>().depth = 20;
			// Places the panel at its off-screen x position, 1805, until Show slides it in.
			minigameStatsPanel.SetHidePos(1805);
		}
	}

	void CheckGivePetbotReward()
	{
		var statsProvider = ServicesByType.GetService<IProgressStatsProvider>();

		var currentLevel = statsProvider.Level;
		// Level 1 players never get the promo; otherwise it is shown only when there is a newly
		// unlocked perk to announce.
		if(currentLevel == 1)
			return;

		var nextPerkReward = ServicesByType.GetService<IPerkAvailabilityProvider>().GetNextNewUnlockedPerk();
		if(nextPerkReward == null)
			return;

		var flow = ActionFactory.CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant.JustUnlocked, nextPerkReward);

		flow.Execute();
	}

	void CheckRefreshEnergySource(float _dt)
	{
		var energySource = ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
		// Compares against the source captured in OnSceneReady and refreshes every card's lock
		// display when it differs.
		if(energySource != m_lastEnergySource)
			UpdateGameIcons();
	}

	void AddItemListeners(FreePlayScrollItem _item)
	{
		// NGUI EventDelegate binds by method name, so renaming OnPress, OnDrag, OnRelease,
		// OnMiniGameTap or the hover handlers silently breaks this wiring.
		UIEventTrigger evtTrigger = _item.gameObject.AddComponent<UIEventTrigger>();
		evtTrigger.onPress.Add(new EventDelegate(this, "OnPress"));
		evtTrigger.onDragOver.Add(new EventDelegate(this, "OnDrag"));
		evtTrigger.onRelease.Add(new EventDelegate(this, "OnRelease"));
		evtTrigger.onClick.Add(new EventDelegate(this, "OnMiniGameTap"));

		EventDelegate eventDel = new EventDelegate(this, "OnItemHoverIn");
		// The card's own GameObject is bound as the argument so the hover handlers can tell
		// whether the hovered card is the current one.
		eventDel.parameters[0] = new EventDelegate.Parameter(_item.gameObject);
		evtTrigger.onHoverOver.Add(eventDel);

		eventDel = new EventDelegate(this, "OnItemHoverOut");
		eventDel.parameters[0] = new EventDelegate.Parameter(_item.gameObject);
		evtTrigger.onHoverOut.Add(eventDel);
	}

	void Start()
	{
		StartCoroutine(Initialize());
	}

	public IEnumerator Initialize()
	{
		// Builds the game list and cards first, because later steps index m_uiItems and position
		// the bottom panel before it animates in.
		OnSceneStarted();

		UpdateGameParams();
		CreateGameList();

		SetBottomUIInitialPos();

		// background music!
		SoundManager.instance.SetNewBgMusic(SND_ID_MENU_BG, false, Vars.i.GetFloat("sounds_timeout_gametheme_fadein"));

		// manual wait for uigrid to finish setting up
		yield return null;

		// Chooses the starting card and sets both current and previous indices to it, so the first
		// SnapToCurrentPage does not treat it as a change.
		m_currentGameIndex = m_previousGameIndex = (m_currentGameIndex = GetMinigameIndexToScrollTo());
		s_lastGameIndex = m_currentGameIndex;

		SkillRank difficulty = ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillRank(CurrentGameID);
		minigameStatsButton.GetComponent<StatsPanel>().Refresh(ZENLALIAMetrics.Instance.GetBestScore(CurrentGameID), difficulty);

		// set up proper touch for the arrow
		backArrowCollider = GameObject.Find("Arrow").GetComponent<CircleCollider2D>();
		// After the one-frame wait the grid has laid out, so Reposition and CenterOn act on final
		// positions; scales then mark only the focused card as selected.
		scrollGrid.Reposition();
		CenterOnItem(m_currentGameIndex, false);

		// resize all suppercubes
		float normalScale = Vars.i.GetFloat("freeplay_icon_scale_normal");
		float selectedScale = Vars.i.GetFloat("freeplay_icon_scale_selected");
		for(int i = 0; i < m_uiItems.Length; i++)
			m_uiItems[i].transform.localScale = Vector3.one * (i == m_currentGameIndex ? selectedScale : normalScale);

		yield return null;

		// enable the menu scene
		isTouchEnabled = true;

		// the title panel has to show up initially only once
		UpdateTitlePanel();
		titlePanel.alpha = 1;

		UpdateStatsPlaque();
		AnimateBottomUI();

		ListenForCompleteTransaction();

		ServicesByType.GetService<IEnergyMgr>().AddListener(this);

		CheckShowTutorialOnMinigameFocus();
	}

	int GetMinigameIndexToScrollTo()
	{
		// Focus priority: an item named by a pending "FreePlayMenuScene" action pack, falling back
		// to 0 when the name is not found; otherwise the last focused index from a previous visit;
		// otherwise the first card.
		var focusProvider = ServicesByType.GetService<IActionPackPullService>().GetActionPack<ZENLALIA.Flow.ScrollableSceneActions>("FreePlayMenuScene");
		if(focusProvider != null)
		{
			var index = FindItemIndexByName(focusProvider.FocusedItem);
			if(index < 0)
				return 0;
			else
				return index;
		}
		else if(s_lastGameIndex >= 0)
			return s_lastGameIndex;
		else
			return 0;
	}

	int FindItemIndexByName(string _minigame)
	{
		// Searches only game IDs, so the "more games" card can never be the requested focus.
		var l = m_allGameIDs.ToList();
		return l.IndexOf(_minigame);
	}

	void UpdateGameIcons()
	{
		// update lock status display
		foreach (FreePlayScrollItem item in m_uiItems)
			item.Refresh();
	}

	void UpdateStatsPlaque()
	{
		// The "more games" card has no score, so the plaque is hidden; for real games it is
		// refreshed and faded in over 0.1 s, cancelling any fade still running.
		if(CurrentGameID.Equals(kMoreGamesID))
			minigameStatsButton.gameObject.SetActive(false);
		else
		{
			minigameStatsButton.gameObject.SetActive(true);
			int bestScore = ZENLALIAMetrics.Instance.GetBestScore(CurrentGameID);
			SkillRank difficulty = ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillRank(CurrentGameID);
			minigameStatsButton.GetComponent<StatsPanel>().Refresh(bestScore, difficulty);
			Anims.Cancel(minigameStatsButton);
			new Anims.FadeTo(0.1f, 1f).Perform(minigameStatsButton);
		}
	}

	void AnimateBottomUI()
	{
		// Moves the wheel panel back up from the lowered start set by SetBottomUIInitialPos, after
		// a 0.1 s delay.
		new Anims.ActionEase(new Anims.MoveTo(0.25f, scrollingWheelPos), Interpolation.type.SineOut).PerformAfterDelay(scrollingWheelPanel, 0.1f);
	}

	void OnEnable()
	{
		// Started by string name so OnDisable can stop it by the same name.
		StartCoroutine("DragWheelWhileDragging");
	}

	void OnDisable()
	{
		ServicesByType.GetService<IEnergyMgr>().RemoveListener(this);

		OnSceneDisabled();
		StopCoroutine("DragWheelWhileDragging");
	}

	void OnDestroy()
	{
		StatusPanelManager.DestroyPanel();
		StopListeningForCompleteTransaction();
		ValleRia.Tick.TickHelper.RemoveReceiver(m_interval);
		base.OnDestroy();
	}

	void SetBottomUIInitialPos()
	{
		// save current position to ID attribute
		// then move down to create an effect when animating the panel in
		scrollingWheelPos = scrollingWheelPanel.transform.localPosition;
		// Stores the resting position first, then lowers the panel by 176 units; AnimateBottomUI
		// and SetBottomUIVisible all move relative to the stored position.
		scrollingWheelPanel.transform.localPosition += Vector3.down * 176;
	}

	void UpdateGameParams()
	{
		// retrieve list of active mini games from ZENLALIA helper
		m_allGameIDs = ZENLALIALumHelper.Instance.GetQuickGameMinigamesOrdered().ToArray();

		if(m_allGameIDs.Length == 0 && Developer.isDebugBuild)
			Debug.LogError("ZENLALIALumHelper.Instance.GetVisibleMiniGames() returned an empty list.");

		m_totalGames = m_allGameIDs.Length;
		// Pages equal games here; pagination itself is driven by m_uiItems and m_maxPaginationDots
		// instead.
		m_totalPages = m_totalGames;
	}

	public override void OnKeyBack()
	{
		BtnBack();
	}

	public void BtnBack()
	{
		// Ignored while the touch filter is blocking, so a quick second tap cannot start the scene
		// change twice.
		if(IsTouchFilterEnabled==false)
		{ return; }
		isTouchEnabled = false;
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		ShowLoadingGears();
		ShowLoadingBG(0.7f);
		ZENLALIAAnalytics.instance.ExitScene(this);
		Scenes.Instance.GoToScene("MainMenu");
	}

	void CreatePagination(int _totalItems)
	{
		float yOffset = Vars.i.GetFloat("free_play_menu_scene_light_y_offset");
		float lightScale = Vars.i.GetFloat("free_play_menu_scene_light_scale");
		int lightSize = Vars.i.GetInt("custom_workout_light_size");

		// decide how many pagination dots to create
		int numPages = ( _totalItems > m_maxPaginationDots ? m_maxPaginationDots : _totalItems );

		// instantiate all pagination dots
		m_paginationDots = new UISprite[numPages];
		float lightWidth = lightPrefab.width * 1f;
		// Offset that centres the row: with 5 dots of width 30 it is 30*5/2 - 15 = 60, so dots
		// land at -60, -30, 0, 30, 60.
		float totalLightsWidth = lightWidth * numPages/2 - lightWidth * .5f;
		Vector3 dotsOffset = new Vector3(totalLightsWidth, lightPrefab.transform.localPosition.y + yOffset, 0);

		for(int j = 0; j < numPages; j++)
		{
			m_paginationDots[j] = NGUITools.AddChild(scrollingWheel.gameObject, lightPrefab.gameObject).GetComponent<UISprite>();
			m_paginationDots[j].transform.localPosition = -dotsOffset + Vector3.right * lightWidth * j;
			m_paginationDots[j].width = lightSize;
			m_paginationDots[j].height = lightSize;
		}
	}

	void CreateGameList()
	{
		CreateGameListWithGames(m_allGameIDs);
	}

	void CreateGameListWithGames(string[] _allGameIDs)
	{
		// instantiate all uiItems in green
		m_uiItems = new FreePlayScrollItem[_allGameIDs.Length+1];

		CreatePagination(m_uiItems.Length);

		FreePlayScrollItem curItem;

		// populate game up to selected index
		int i = 0;
		foreach(string gameID in _allGameIDs)
		{
			// create item (suprecube)
			curItem = NGUITools.AddChild(scrollGrid.gameObject, miniGamePrefab.gameObject).GetComponent<FreePlayScrollItem>();
			curItem.gameObject.name = gameID;
			// Each card is shifted by its index times itemWidth, so card i starts i*440 units to
			// the right with the default width.
			curItem.transform.localPosition += Vector3.right * (i*itemWidth);
			curItem.Setup(gameID);
			curItem.Refresh();

			m_uiItems[i] = curItem;
			i++;
		}

		// create more games at the end
		curItem = NGUITools.AddChild(scrollGrid.gameObject, moreGamesPrefab.gameObject).GetComponent<FreePlayScrollMoreGames>();
		curItem.gameObject.name = kMoreGamesID;
		curItem.transform.localPosition += Vector3.right * (_allGameIDs.Length*itemWidth);
		curItem.Setup(_allGameIDs[0]);
		curItem.Refresh();

		m_uiItems[m_uiItems.Length-1] = curItem;

		// UICenterOnChild effect
		centerOnChild = scrollGrid.GetComponent<UICenterOnChild>();
		centerOnChild.nextPageThreshold = 30;
		// Centres on the card at m_currentGameIndex, which is still its default 0 here because
		// Initialize sets the real focus after this returns.
		centerOnChild.CenterOn(CurrentGame.transform, false);

		UpdatePaginationIndex(m_currentGameIndex);
	}

	void UpdatePaginationIndex(int _index)
	{
		// Maps a card index proportionally onto the dots: with 20 cards and 11 dots, index 9 gives
		// 9/20*11 = 4.95, which rounds to dot 5. The largest index, Length-1, always stays below
		// the dot count.
		int lightsAmountInt = Mathf.RoundToInt(Mathf.Lerp(0, m_paginationDots.Length, _index/(float)m_uiItems.Length));

		for(int i = 0; i < m_paginationDots.Length; i ++)
		{
			// All dots are reset to "page-off" before the chosen one is lit, so exactly one dot
			// shows "page-on".
			m_paginationDots[i].spriteName = "page-off";
			m_paginationDots[i].width = 28;
			m_paginationDots[i].height = 28;

		}

		m_paginationDots[lightsAmountInt].spriteName = "page-on";
		m_paginationDots[lightsAmountInt].width = 28;
		m_paginationDots[lightsAmountInt].height = 28;

	}

	#region Auxiliar functions (touch SuperCubes)

	public void OnMiniGameTap()
	{
		if(IsTouchFilterEnabled==false)
		{ return; }

		if(!isTouchEnabled)
			return;

		FreePlayScrollItem currentMiniGame = CurrentGame;
		// do not allow starting a minigame if menu is not at the center
		if(currentMiniGame.gameObject != centerOnChild.centeredObject)
		{
			SnapToCurrentPage(true);
		}
		else if(currentMiniGame.GameID.Equals(kMoreGamesID))
		{
			HandleMoreGamesTap();
		}
		else
		{
			// Premium-only locks go to the card's own premium handler; any other unavailable
			// reason is treated as an energy shortfall and opens the energy shop.
			if(currentMiniGame.IsPremium && currentMiniGame.Availability== MinigameAvailabilityReason.NotAvailablePremiumOnly)
			{
				currentMiniGame.OnAvailabilityPremiumTouched();
			}
			else if(ZENLALIAConsts.GetAvailabilityByReason(currentMiniGame.Availability) == MinigameAvailability.NotAvailable)
			{
				HandleNotEnoughEnergyToPlayGame(currentMiniGame.GameID);
			}
			else
			{
				PrepareStartMiniGame(currentMiniGame);
			}
		}
	}

	public void EnableScrolling()
	{
		scrollView.enabled = true;
	}

	public void DisableScrolling()
	{
		scrollView.enabled = false;
	}

	void HandleNotEnoughEnergyToPlayGame(string _gameID)
	{
		// The cost is computed for this one game in quick-game mode and sent to analytics with the
		// current energy before the shop opens.
		var energyCost = ServicesByType.GetService<IRealEnergyCostProvider>().GetEneryCostForSession(PlaySessionMode.QuickGame, new List<string>{_gameID});

		ZENLALIAAnalytics.instance.NotEnoughEnergy(energyCost, ServicesByType.GetService<IEnergyMgr>().Energy, _gameID);
		
		ShopPanelManager.Open(ShopPanel.Type.Energy, CurrentGameID, "TapMinigameNoEnergy:" + _gameID);
	}

	void HandleMoreGamesTap()
	{
		SoundManager.instance.PlaySoundOnce(ins.SND_ID_BTN_CLICK);
		ZENLALIAAnalytics.instance.MoreComingSoonPressed();
		ActionFactory.CreateShowConfirmationPanel(TextManager.Translate(@"msgWatchMoreGames"), TextManager.Translate(@"btnYes"), TextManager.Translate(@"btnNoThanks"), string.Empty,
		(notif) => {
			ZENLALIAAnalytics.instance.MoreComingSoonConfirmationResult(notif.accepted);
			if(notif.accepted)
				UnityEngine.Application.OpenURL(kBetaUrl);
		}).Execute();
	}

	#endregion

	void PrepareStartMiniGame(FreePlayScrollItem _currentMinigame)
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_MINI_GAME_SELECT);
		// Shrinks the card to 0.95 and springs it back to 1 as tap feedback while the start flow
		// begins.
		_currentMinigame.transform.localScale = Vector3.one * 0.95f;
		new Anims.ActionEase(new Anims.ScaleTo(0.2f, 1), Interpolation.type.BackOut).Perform(_currentMinigame);
		ZENLALIAAnalytics.instance.UIButtonPresed(@"MinigameIconPressedToPlay", null, null, @"game", _currentMinigame.GameID);
		StartCurrentMiniGame();
	}

	void StartMiniGameAtIndex(int index)
	{
		SetBackBtnVisible(false);

		string gameID = m_uiItems[index].GameID;
		// Touch and the back button stay off until OnMinigameStartCancel restores them if the
		// start is cancelled.
		isTouchEnabled = false;

		ActionFactory.CreateStartQuickGame(gameID, ValleRia.Actions.StandardActionFactory.CreateDelegate(OnMinigameStartCancel)).Execute();
	}

	void SetBackBtnVisible(bool _visible)
	{
		m_backBtn.SetActive(_visible);
	}

	void OnMinigameStartCancel()
	{
		// Undoes StartMiniGameAtIndex and StartCurrentMiniGame: touch, back button and bottom
		// panel come back, and any sprocket child is removed.
		isTouchEnabled = true; 
		SetBackBtnVisible(true);

		SetBottomUIVisible(true);
		DestroySprocket();
	}

	void DestroySprocket()
    {
        //Destroy sprocket if possible
        Transform sprocket = this.transform.FindChild("Sprocket");
        if (sprocket != null)
        {
            GameObject.Destroy(sprocket.gameObject);
        }
    }

	#region Swipe functions

	Vector3 LocalScrollviewPos
	{
		get
		{
			return scrollView.transform.localPosition;
		}
	}

	int GetCenteredIndexFromPosition()
	{
		// get width of the whole grid
		int itemsCount = m_allGameIDs.Length;
		// Counts only real games, not the trailing "more games" card.
		float fullWidth = itemWidth*itemsCount;
		// compare the position of the grid with the grid width, descale this percentage deducing one item pos
		float descaledPosition = -Mathf.Abs(LocalScrollviewPos.x) - itemWidth/2;
		float descaledPositionPercentage = descaledPosition / fullWidth;

		// A drag past the last card (the spring brings it back) still centres the last one.
		return Mathf.Min(Mathf.Abs((int)(descaledPositionPercentage * itemsCount)), itemsCount - 1);
	}

	IEnumerator DragWheelWhileDragging()
	{
		Vector2 currentPosition = LocalScrollviewPos;
		int scrollingWheelCounter = 0;
		int scrollingWheelImage = 0;

		while(true)
		{
			// Compares whole units, so sub-unit movement neither advances the dial nor plays
			// sounds.
			if((int)currentPosition.x != (int)LocalScrollviewPos.x)
			{
				// update wheel
				// calulate change speed factor
				int counterModulo = 7 - (int)Mathf.Lerp(0, 5, Mathf.Abs(currentPosition.x- LocalScrollviewPos.x)/150f*scrollView.scrollWheelFactor);
				if(++scrollingWheelCounter % counterModulo == 0)
				{
					// The pre-increment alternates between "dial-frm-2" and "dial-frm-1" each time
					// the counter hits the modulo.
					scrollingWheel.spriteName = "dial-frm-" + (++scrollingWheelImage%2+1);
					UpdatePaginationIndex(GetCenteredIndexFromPosition());
				}

				// play wheel sound if released wheel from scrollview
				if(pressedWheel)
					SoundManager.instance.PlaySoundOnce(wheelSounds[UnityEngine.Random.Range(0, wheelSounds.Length)]);

				currentPosition = LocalScrollviewPos;
			}

			yield return null;
		}
	}

	void DraggingStarted()
	{
		m_isDragging = true;
		// move items while scrolling
		HideAllTitlePlaques();
		// The label is looked up before the plaques are hidden, so it belongs to the plaque for
		// the current card's availability.
		GetCurrentTitleLabel().alpha = 0;
		minigameStatsButton.alpha = 0;
	}

	void HideAllTitlePlaques()
	{
		for(int i = 0; i < titleSprites.Length; i++)
			titleSprites[i].gameObject.SetActive(false);
	}

	int GetCenteredIndex()
	{
		for(int i = 0; i < m_uiItems.Length; i++)
			if(m_uiItems[i].gameObject == centerOnChild.centeredObject)
				return i;
		// Falls back to the first card when nothing is centred.
		return 0;
	}

	void UpdateTitlePanel()
	{
		var currentMinigame = CurrentGame;

		// update panel title
		HideAllTitlePlaques();

		// The "more games" card keeps every plaque hidden.
		if(currentMinigame.GameID.Equals(kMoreGamesID))
		{
		}
		else
		{
			GetCurrentTitlePanel().gameObject.SetActive(true);
			GetCurrentTitleLabel().text = MinigameInfo.GetName(CurrentGameID).ToUpper();
		}
	}

	UISprite GetCurrentTitlePanel()
	{
		var currentMinigame = CurrentGame;
		// Picks the plaque by availability: the "more games" card and unlisted reasons use the
		// energized plaque (index 0); TempEnergyPass and MegaCapsule use index 1; premium-only
		// premium games, EternalHeart, TempPremiumPass and PremiumVoucher use index 2.
		// titleSprites therefore needs at least 3 entries.
		if(CurrentGame.GameID == kMoreGamesID)
			return GetTitlePanelEnergized();

		var availabilityReason = currentMinigame.Availability;

		if(CurrentGame.IsPremium  && availabilityReason == MinigameAvailabilityReason.NotAvailablePremiumOnly)
			return GetTitlePanelEternalHeart();
		
		if(availabilityReason == MinigameAvailabilityReason.EternalHeart)
			return GetTitlePanelEternalHeart();
		
		if(availabilityReason == MinigameAvailabilityReason.TempPremiumPass)
			return GetTitlePanelEternalHeart();
		
		if(availabilityReason == MinigameAvailabilityReason.TempEnergyPass)
			return GetTitlePanelMegaCapsule();
		
		if(availabilityReason == MinigameAvailabilityReason.MegaCapsule)
			return GetTitlePanelMegaCapsule();
		
		if(availabilityReason == MinigameAvailabilityReason.PremiumVoucher)
			return GetTitlePanelEternalHeart();
		
		return GetTitlePanelEnergized();
	}

	UILabel GetCurrentTitleLabel()
	{
		return GetCurrentTitlePanel().transform.FindChild("Title").GetComponent<UILabel>();
	}

	UISprite GetTitlePanelEnergized()
	{
		return titleSprites[0];
	}

	UISprite GetTitlePanelMegaCapsule()
	{
		return titleSprites[1];
	}

	UISprite GetTitlePanelEternalHeart()
	{
		return titleSprites[2];
	}
	
	void Update()
	{
		// change scale depending on the x pos
		if(m_isDragging)
		{
			// Reads the scale values every frame while dragging and rescales each card from its
			// absolute world x, so cards grow or shrink smoothly as they pass the centre.
			float normalScale = Vars.i.GetFloat("freeplay_icon_scale_normal");
			float selectedScale = Vars.i.GetFloat("freeplay_icon_scale_selected");

			for(int i = 0; i < m_uiItems.Length; i++)
			{
				FreePlayScrollItem suprecube = m_uiItems[i];
				float newScale = Interpolation.Interpolate(normalScale, selectedScale, 1, 0, Mathf.Abs(suprecube.transform.position.x), Interpolation.type.Linear);
				suprecube.transform.localScale = Vector3.one * newScale;
			}
		}
	}

	void SnapToCurrentPage(bool _doAnimate)
	{
		int prevGameIndex = m_currentGameIndex;
		// The centred card becomes the focus, and the static copy keeps it for the next visit.
		s_lastGameIndex = m_currentGameIndex = GetCenteredIndex();
		bool spinningToNewItem = prevGameIndex != m_currentGameIndex;

		m_previousGameIndex = prevGameIndex;

		UpdatePaginationIndex(m_currentGameIndex);

		// update panel title
		UpdateTitlePanel();

		UILabel titleLabel = GetCurrentTitleLabel();
		Anims.Cancel(titleLabel);
		new Anims.FadeIn(0.1f).Perform(titleLabel);
		Anims.Cancel(titlePanel);
		new Anims.FadeIn(0.1f).Perform(titlePanel);

		UpdateStatsPlaque();

		// Card scales are reset only when focus changed or when called without animation; a
		// release on the same card leaves them as they are.
		if(m_currentGameIndex != m_previousGameIndex || !_doAnimate)
		{
			if(playSliderMovedSound)
			{
				// The flag is set by OnRelease and cleared here, so the slider sound plays at most
				// once per release and never on wheel release.
				playSliderMovedSound = false;
				SoundManager.instance.PlaySoundOnce(SND_ID_SLIDER_MOVED);
			}

			// set all sizes to normal but current
			float normalScale = Vars.i.GetFloat("freeplay_icon_scale_normal");
			float selectedScale = Vars.i.GetFloat("freeplay_icon_scale_selected");

			for(int i = 0; i < m_uiItems.Length; i++)
			{
				if(_doAnimate)
					new Anims.ActionEase(new Anims.ScaleTo(1f, i == m_currentGameIndex ? selectedScale : normalScale), Interpolation.type.ElasticOut).Perform(m_uiItems[i]);
				else
					m_uiItems[i].transform.localScale = Vector3.one * (i == m_currentGameIndex ? selectedScale : normalScale);
			}
		}

		scrollGrid.Reposition();

		// Restores the grid's stored local position after Reposition, so repeated snaps do not
		// move the grid.
		scrollGrid.transform.localPosition = m_gridInitialPosition;

		// The tutorial or petbot check runs only when focus moved to a different card.
		if(spinningToNewItem)
			CheckShowTutorialOnMinigameFocus();
	}

	#endregion

	void StartCurrentMiniGame()
	{
		SetBottomUIVisible(false);
		StartMiniGameAtIndex(m_currentGameIndex);
	}

	#region Auxiliar functions (UI Elements)

	void CenterOnCurrentItem()
	{
		CenterOnItem(m_currentGameIndex);
	}

	void CenterOnItem(int _index, bool _doAnimate = false)
	{
		// Default is no animation, so the list jumps straight to the card.
		centerOnChild.CenterOn(m_uiItems[_index].transform, _doAnimate);
	}

	void SetStars(int numStars)
	{
		for(int i = 0; i < stars.Length; i++)
		{
			// Shows the first numStars star sprites and hides the rest, e.g. 2 shows stars[0] and
			// stars[1].
			stars[i].gameObject.SetActive(i < numStars);
		}
	}
	#endregion

	#region Button Callbacks

	public void JustGotbackFromResults()
	{
	}

	public void InfoBtnPressed()
	{
		if(!isTouchEnabled)
			return;

		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		ZENLALIAAnalytics.instance.ShowStatsPanel(CurrentGameID);

		if(ZENLALIALumHelper.Instance.UserHasAccessToStats() == false)
		{
			// Users without stats access get the upsell panel instead.
			ShopActionFactory.CreateShowStatsUpsellPanel(new ValleRia.Actions.NullAction(), "MinigameStatsBtn", CurrentGameID).Execute();
		}
		else
		{
			ShowStatsPanel();
		}
	}

	public void StatsBlockingBGPressed()
	{
		HideStatsPanel("press");
	}

	#endregion

	#region Panel show / hide

	public void ShowStatsPanel()
	{	
		// If the stats panel is missing, shows loading gears, creates it, waits 3 s and hides the
		// gears; then fades in the solid background, shows the panel for the current game and
		// lowers the bottom UI.
		new SequencialCompositeAction(
            new PredicateBasedDualAction(() => { return minigameStatsPanel == null; },
                    new SequencialCompositeAction(
                        ActionFactory.CreateShowLoadingGears(),
                        new DelegateAction(() => { CheckCreateStatsPanel(); }),
                        new Delay(3.0f),
                        ActionFactory.CreateHideLoadingGears()
                    )
            ),

            new DelegateAction(() =>
                {
                    ShowSolidBG(true, m_slideDuration);
                    // HideStatsPanel is passed as the panel's close callback, so closing from
                    // inside the panel runs the same teardown as tapping the background.
                    minigameStatsPanel.Show(CurrentGameID, HideStatsPanel);
                    SetBottomUIVisible(false);
                }
            )
        ).Execute();
	}

	public void HideStatsPanel(string _referrer = null, bool _playSound = true)
	{
		// Does nothing while touch is disabled, e.g. during a minigame start.
		if(isTouchEnabled)
		{
			if(_playSound)
				SoundManager.instance.PlaySoundOnce(ins.SND_ID_BTN_CLICK_WOODEN);

			ZENLALIAAnalytics.instance.ClosePanel(@"MinigameStats", _referrer, CurrentGameID);

			ShowSolidBG(false, m_slideDuration);
			minigameStatsPanel.SlideOut();

			// Re-centres without animation in case the list moved while the panel was open.
			centerOnChild.CenterOn(CurrentGame.transform, false);
			SetBottomUIVisible(true);
        }
	}

	void ShowSolidBG(bool _show, float _time = 1)
	{
		Anims.Cancel(m_solidBackground.gameObject);
		float alpha = _show ? 1 : 0;
		// The collider follows the show state immediately, before the fade, so taps reach
		// StatsBlockingBGPressed as soon as the background starts to appear.
		m_solidBGCollider.enabled = _show;
		new Anims.ActionEase(new Anims.FadeTo(_time, alpha), Interpolation.type.QuadOut).Perform(m_solidBackground.gameObject);
	}

	void SetBottomUIVisible(bool _visible)
	{
		// Hidden means 200 units below the stored resting position; any move already running is
		// cancelled first.
		float offset = _visible ? 0f : 200f;
		var easing = _visible ? Interpolation.type.SineOut : Interpolation.type.SineIn;
		float delay = Vars.i.GetFloat("freeplay_stats_panel_travel_dur");

		Anims.Cancel(scrollingWheelPanel.gameObject);
		new Anims.ActionEase(new Anims.MoveTo(delay, Vector3.down*offset + scrollingWheelPos), easing).Perform(scrollingWheelPanel);
	}

	#endregion

	#region Event Handling

	void ListenForCompleteTransaction()
	{
		LuminusDispatchProxy.Instance.AddListener(this);
	}

	void StopListeningForCompleteTransaction()
	{
		LuminusDispatchProxy.Instance.RemoveListener(this);
	}
	#endregion

	#region Getters
	/// <summary>
	/// Both getters index m_uiItems by m_currentGameIndex, so they need the card array built and
	/// the index in range.
	/// </summary>
	private string CurrentGameID
	{
		get { return CurrentGame.GameID; }
	}

	private FreePlayScrollItem CurrentGame
	{
		get { return m_uiItems[m_currentGameIndex]; }
	}
	#endregion

	#region UIEventTrigger Relay
	void OnItemHoverIn(GameObject item)
	{
		// Only the focused card reacts to hover: 0.95 on hover-in, back to 1 on hover-out.
		if(item == CurrentGame.gameObject)
		{
			Anims.Cancel(item.transform);
			new Anims.ActionEase(new Anims.ScaleTo(0.2f, 0.95f), Interpolation.type.SineOut).Perform(CurrentGame);
		}
	}

	void OnItemHoverOut(GameObject item)
	{
		if(item == CurrentGame.gameObject)
		{
			Anims.Cancel(item.transform);
			new Anims.ActionEase(new Anims.ScaleTo(0.2f, 1f), Interpolation.type.BackOut).Perform(CurrentGame);
		}
	}

	void OnPress()
	{
		ValleRia.Core.SW.Logger.Debug("FROM CAMERA", null);
		if(isTouchEnabled)
			pressedPanel = true;
	}

	void OnPressWheel()
	{
		if(isTouchEnabled)
		{
			pressedWheel = true;
		}
	}

	void OnDrag()
	{
		// Dragging counts only after a press on a card while touch is enabled; it hides the
		// plaques and disables button colliders so a drag cannot trigger them.
		if(isTouchEnabled && pressedPanel)
		{
			DraggingStarted();
			EnableButtonColliders(false);
		}
	}

	void OnRelease()
	{
		if(isTouchEnabled )
		{
			m_isDragging = false;
			playSliderMovedSound = true;
			SnapToCurrentPage(true);
			EnableButtonColliders(true);
		}

		// The press flags are cleared on every release, even with touch disabled, so a stale press
		// cannot start a later drag.
		pressedWheel = false;
		pressedPanel = false;
	}

	void OnDragWheel()
	{
		if(isTouchEnabled && pressedWheel)
		{
			DraggingStarted();
			scrollView.scrollWheelFactor = 4.5f;
			EnableButtonColliders(false);
		}
	}

	void OnReleaseWheel()
	{
		if(isTouchEnabled)
		{
			pressedWheel = false;
			m_isDragging = false;

			playSliderMovedSound = false;
			// A wheel release first recentres on the closest card, then snaps without the slider
			// sound and restores the normal scroll factor.
			centerOnChild.Recenter(centerOnChild.GetClosest());
			SnapToCurrentPage(true);
			scrollView.scrollWheelFactor = 0.75f;
			EnableButtonColliders(true);
		}
	}
	#endregion

	#region Event Callbacks
	void AskBuyMoreTokens(GenericPanel.Notification n)
	{
		// Only an accepted notification leaves for the store scene.
		if(n.accepted)
		{
			ShowLoadingGears();
			ShowLoadingBG(0.7f);
			Scenes.Instance.GoToScene("StoreScene");
		}
	}

	void HandleMinigamePurchase(string _minigameID, bool _success)
	{
		if(_success)
		{
			// update lock status display
			UpdateGameIcons();
			UpdateStatsPlaque();
			return;
		}

		// On failure, an error panel is shown only when the player has enough tokens for the
		// current game.
		if(ZENLALIALumHelper.Instance.PlayerHasEnoughTokensToUnlock(CurrentGameID))
			GenericPanel.CreateNotificationPanel(string.Format(TextManager.Translate(@"msgItemUnlockError"), MinigameInfo.GetName(_minigameID)), TextManager.Translate(@"btnOK"), null, gameObject);
	}

	void HandleOtherPurchase(string _itemID, bool _success)
	{
		if(_itemID == @"Stats")
		{
			ZENLALIAAnalytics.instance.ShowStatsPanel(CurrentGameID, "auto");
			ShowStatsPanel();
		}
	}

	void HandleTransactionComplete(Brimenex.Events.TransactionComplete _event)
	{
		var resList = _event.Results.TransactionParams.resourceList;
		// Uses the first resource as the item ID, or an empty string when the list is null or
		// empty; events not matching the "buy" rule are ignored.
		string itemId = resList != null && resList.Count > 0 ? resList[0] : string.Empty;
		if(!_event.MatchesTransactionRule("buy"))
			return;

		if(MGTypes.AllMiniGames.Contains(itemId))
			HandleMinigamePurchase(itemId, _event.Success);
		else
			HandleOtherPurchase(itemId, _event.Success);
	}

	public override void notify(ValleRia.Events.Event _event)
	{
		// Dispatches by event type string: a StartGame model event acts like a card tap, and a
		// completed transaction first clears loading gears and background before it is handled.
		if(_event.type == "SimpleModelEvent")
		{
			ModelEvent me = _event as ModelEvent;
			// ready
			if(me.EventID == ModelEvent.Type.StartGame)
			{
				OnMiniGameTap();
			}
		}
		else if(_event.type == "ShowStatsPanel")
		{
			InfoBtnPressed();
		}
		else if(_event.type == "TransactionComplete")
		{
			ClearLoadingGears();
			HideLoadingBG();
			HandleTransactionComplete(_event as Brimenex.Events.TransactionComplete);
		}
		else if(_event.type == "EnergyUpdate")
		{
			UpdateGameIcons();
		}
		else if(_event.type == "ProfilePanelEvent")
		{
			HandleProfilePanelEvent(_event as ProfilePanelEvent);
		}
	}

	void EnableButtonColliders(bool enable)
	{
		if(backArrowCollider!=null)
		{
			backArrowCollider.enabled=enable;
		}

		for(int i = 0; i < m_uiItems.Length; i++)
			m_uiItems[i].EnableAvailabilityButton(enable);
	}
	#endregion

	private void HandleProfilePanelEvent(ProfilePanelEvent _event)
	{
		// Any event type other than Shown counts as hidden, which also removes this scene as
		// listener of that panel.
		bool show = _event.EventType == ProfilePanelEvent.Type.Shown;
		if(!show)
			_event.Panel.RemoveListener(this);

		// A shown profile panel hides the instructions and sprocket, and its hiding brings them
		// back.
		ShowOnOtherPanel(!show);
	}

	protected void ShowOnOtherPanel(bool _show)
	{
		// Each part is optional: instructions panels change only when an InstructionsScreen child
		// exists, sprocket panels only when a "Sprocket" child exists.
		InstructionsScreen instrScreen = GetComponentInChildren<InstructionsScreen>();

		UIPanel instrScreenPanel = null;
		UIPanel instrScreenCanvasPanel = null;
		if(instrScreen != null)
		{
			instrScreenPanel = instrScreen.GetComponent<UIPanel>();
			instrScreenCanvasPanel = instrScreen.transform.FindChild("InstructionsCanvas").GetComponent<UIPanel>();
		}

		Transform sprocket = transform.FindChild("Sprocket");

		UIPanel sprocketBody = null;
		UIPanel sprocketHead = null;
		UIPanel sprocketHand = null;
		UISprite sprocketIcons = null;

		if(sprocket != null)
		{
			sprocketBody = sprocket.FindChild("SprocketBodyPanel").GetComponent<UIPanel>();
			sprocketHead = sprocketBody.transform.FindChild("SprocketHeadPanel").GetComponent<UIPanel>();
			sprocketHand = sprocketBody.transform.FindChild("SprocketHandPanel").GetComponent<UIPanel>();
			sprocketIcons = sprocket.FindChild("SprocketInstructionsPanel").GetComponent<UISprite>();
		}

		float alpha = _show ? 1 : 0;
		// On hide all three panels drop to HIDE_DEPTH; on show they return to 68, 41 and 45. The
		// sprocket head, hand and icons are faded by alpha instead of depth.
		int instrScreenDepth = _show ? INSTR_SCREEN_DEPTH : HIDE_DEPTH;
		int instrScreenCanvasDepth = _show ? INSTR_CANVAS_DEPTH : HIDE_DEPTH;
		int sprocketBodyDepth = _show ? SPROCKET_BODY_DEPTH : HIDE_DEPTH;

		if(instrScreenPanel != null)
		{
			instrScreenPanel.depth = instrScreenDepth;
			instrScreenCanvasPanel.depth = instrScreenCanvasDepth;
		}

		if(sprocket != null)
		{
			sprocketBody.depth = sprocketBodyDepth;

			sprocketHead.alpha = alpha;
			sprocketHand.alpha = alpha;
			sprocketIcons.alpha = alpha;
		}
	}
}
