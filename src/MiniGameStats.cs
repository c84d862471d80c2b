/*
 * Fills a minigame statistics panel from player metrics and service providers, then slides it
 * onscreen. Awake caches child widgets, tuning values, the grid-line atlas and the scroll view's
 * start position, and Show relies on all of them. Show then writes the header, stars, score
 * labels, percentile gauge, difficulty dial and both graphs before sliding in. SetGems stores the
 * skill colour in m_skillColor, and the gem sprite names and graph sprite names are built from it,
 * so it must run before the graph setup. m_currentButton records which of the weekly or monthly
 * graphs is showing. SlideOut undoes the button, gauge and scroll changes so the next Show starts
 * from the same base.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Content;
using Brimenex.Core;
using ValleRia;
using ValleRia.Utils;
using ZENLALIA.History;
using ValleRia.Utils.Date;
using ValleRia.Application;
using ValleRia.PersistentStorage;
using ZENLALIA.Competition;

public class MiniGameStats : AbstractPanel {
  public const string Name = "MinigameStats";
  /// <summary>
  /// Flag name recorded through StorageFlagHelper each time InitializeCustom runs.
  /// </summary>
  public const string kPanelShown = "minigame_stats_panel_shown";

  public UILabel statsTitle;
  public UILabel statsSubtitle;

  public UILabel highestScore;
  public UILabel highestBonus;
  public UILabel mostBonus;
	
  public UILabel avgScore;
  public UILabel avgBonus;

  public UILabel totalGames;
  public UILabel totalFlawless;
  public UILabel totalDuration;
  public UILabel totalInsaneRounds;

  public int seconds;

  public UISprite panelBG;

  private const string skillGemPrefix = "skill_gems/";
  /// <summary>
  /// Indexed by gem position in CreateGemColorName, so a frame with more than four gem sprites
  /// would throw IndexOutOfRangeException there.
  /// </summary>
  private static string[] skillGemPostfixes = { "_tl", "_tr", "_bl", "_br" };

  private string m_gameID;
  private string m_skill;
  private string m_skillColor;

  private float m_glowTime;
  private float m_maxGlowAlpha;
  private float m_minGlowAlpha;
  private float m_glowAlphaThreshold;
  private bool isFading;

  private UIButton m_currentButton;

  private Dictionary<SkillRank, float> m_rankAngles;
  /// <summary>
  /// Counts of previous days passed to the graph data provider and, for the week, to the
  /// weekday-label helper.
  /// </summary>
  private const int m_numWeekPreviousDays = 6;
  private const int m_numMonthPreviousDays = 27;

  // Header
  private UILabel m_headerTitleLbl;
  private UILabel m_headerSkillLbl;
  private UISprite[] m_frameGems;
  private UIButton m_frameCloseBtn;
  // Labels Panel
  private UIWidget m_bestStarsWidget;
  private UIWidget m_bestStarsFooter;
  private UISprite[] m_bestStarsSprites;
  private UILabel m_bestStarsLabel;
  private UILabel m_bestScoreLbl;
  private UILabel m_avgScoreLbl;
  private UILabel m_gamesPlayedScoreLbl;
  private UILabel m_accuracyScoreLbl;
  private UILabel m_accuracyHyphenLbl;
  private UILabel m_flawlessScoreLbl;
  private UILabel m_flawlessHyphenLbl;
  private UILabel m_totalInsaneLbl;
  private UILabel m_totalPlayLbl;
  // Percentile
  private UIWidget m_percentileWidget;
  private UILabel m_percentileDescLbl;
  private UIPanel m_percentilePanel;
  private UILabel m_percentileLbl;
  private UISprite m_percentileFill;

  // Difficulty
  private UIWidget m_difficultyWidget;
  private UILabel m_difficultyDescLbl;
  private UIPanel m_difficultyPanel;
  private UILabel m_difficultyLevelLeftLbl;
  private UILabel m_difficultyLevelRightLbl;
  private UISprite m_difficultyPointer;
  private UISprite[] m_difficultyPointerSprites;

  private UIButton m_graphMonthlyBtn;
  private UIButton m_graphWeeklyBtn;
  private UISprite m_graphMonhtlyBtnSelected;
  private UISprite m_graphWeeklyBtnSelected;

  private WMG_Axis_Graph m_weekAxisGraph;
  private WMG_Series m_weekSeries;
  private List<string> m_weekGroups;
  private List<Vector2> m_weekData;
  private WMG_Axis_Graph m_monthAxisGraph;
  private WMG_Series m_monthSeries;
  private List<string> m_monthGroups;
  private List<Vector2> m_monthData;

  /// <summary>
  /// Y-axis bounds come from the series' normalized min and max, except that the max becomes 75
  /// when every point is zero.
  /// </summary>
  private float m_yWeekMaxValue;
  private float m_yWeekMinValue;
  private float m_yMonthMaxValue;
  private float m_yMonthMinValue;

  private GameObject m_gridLineAtlasPrefab;
  private UIAtlas m_gridLineAtlas;
  private int m_weekPointWidth;
  private int m_weekPointHeight;
  private float m_weekLineXScale;
  private int m_monthPointWidth;
  private int m_monthPointHeight;
  private float m_monthLineXScale;
  private string m_gridLineSpriteName;
  private float m_gridLineAlpha;

  private Vector3 showPos;
  /// <summary>
  /// Captured from the starting local position in Awake and replaced by SetHidePos; SlideOut
  /// animates back to it.
  /// </summary>
  private Vector3 hiddenPos;
  /// <summary>
  /// Set by SlideIn and cleared by SlideOut; IsActive reports it.
  /// </summary>
  private bool active = false;
  private bool sliding = false;
  private GameObject m_scrollingList;
  private UIScrollView m_scrollView;
  /// <summary>
  /// OnMomentumMove and Reset both spring the list back to this position.
  /// </summary>
  private Vector3 m_scrollViewInitialPosition;

  private IGraphSeriesDataProvider m_graphDataProvider;
  /// <summary>
  /// Supplied by Show and called by Hide, so closing is left to whoever opened the panel.
  /// </summary>
  private Action<string, bool> m_hidePanelFunc;

	/// <summary>
	/// Order matters here: SetupReferences must run before SetupScrollView, which reads
	/// m_scrollView.
	/// </summary>
	void Awake() {
    m_graphDataProvider = new MinigameGraphSeriesDataProvider();
    m_scrollingList = GameObject.Find("ScrollingList");
    hiddenPos = transform.localPosition;
    m_glowTime = Vars.i.GetFloat("free_scroll_item_glow_time");
    m_maxGlowAlpha = Vars.i.GetFloat("free_scroll_item_max_alpha");
    m_minGlowAlpha = Vars.i.GetFloat("free_scroll_item_min_alpha");
    // Half the span between the two glow alphas, e.g. max 0.9 and min 0.3 give 0.3.
    m_glowAlphaThreshold = (m_maxGlowAlpha - m_minGlowAlpha) * 0.5f;
    SetupRankAngles();
    SetupReferences();
    LoadGridLineAtlas();
    LoadGraphVars();
    SetupScrollView();
	}

  /// <summary>
  /// Moves the panel to the new Y at once and keeps that as the target SlideOut returns to.
  /// </summary>
  public void SetHidePos(float _hideY) {
    transform.localPosition = new Vector3(transform.localPosition.x, _hideY, transform.localPosition.z);
    hiddenPos = transform.localPosition; 
  }

	void Start() {

	}

  /// <summary>
  /// Swaps the inherited back handler for this panel's own, so the hardware back key closes the
  /// stats panel; SlideOut removes it again.
  /// </summary>
  protected override void ExecuteOnReadyCustom() {
    HardKeyInput.instance.RemoveBackHandler(OnHardwareBtnPressed);
    HardKeyInput.instance.AddBackHandler(BackButtonPressed);
  }

  /// <summary>
  /// Every lookup uses a fixed child name, and Transform.FindChild returns null for a missing
  /// child, so a renamed object in the prefab fails here with a NullReferenceException. The two
  /// graphs are found with GameObject.Find, which only sees active objects, so they must be active
  /// when Awake runs.
  /// </summary>
  public void SetupReferences() {
    Transform labelPanel = transform.FindChild("stat-contents-panel").FindChild("grid-layout");
    Transform labelsLayout = labelPanel.transform.FindChild("Labels-layout");
    Transform frame = transform.FindChild("frame");
    Transform header = frame.FindChild("header_widget");

    // Header 
    m_headerTitleLbl       = header.FindChild("title_lbl").GetComponent<UILabel>();
    m_headerSkillLbl       = header.FindChild("skill_lbl").GetComponent<UILabel>();
    m_frameGems            = frame.FindChild("frame_gems").GetComponentsInChildren<UISprite>();
    m_frameCloseBtn        = transform.FindChild("close-btn").GetComponent<UIButton>();

    // Labels panel
    m_bestStarsWidget      = labelsLayout.FindChild("Best_Stars").GetComponent<UIWidget>();
    m_bestStarsFooter      = m_bestStarsWidget.transform.FindChild("footer_stars_container").GetComponent<UIWidget>();
    m_bestStarsSprites     = m_bestStarsFooter.GetComponentsInChildren<UISprite>();
    m_bestStarsLabel       = m_bestStarsWidget.transform.FindChild("score_lbl").GetComponent<UILabel>();
    m_bestScoreLbl         = labelsLayout.transform.FindChild("Best_Score").FindChild("score_lbl").GetComponent<UILabel>();
    m_avgScoreLbl          = labelsLayout.FindChild("Average_Score").FindChild("score_lbl").GetComponent<UILabel>();
    m_gamesPlayedScoreLbl  = labelsLayout.FindChild("Games_played").FindChild("score_lbl").GetComponent<UILabel>();
    m_accuracyScoreLbl     = labelsLayout.FindChild("Accuracy").FindChild("score_lbl").GetComponent<UILabel>();
    m_accuracyHyphenLbl    = labelsLayout.FindChild("Accuracy").FindChild("accuracy_hyphen_lbl").GetComponent<UILabel>();
    m_flawlessScoreLbl     = labelsLayout.FindChild("Flawless_games").FindChild("score_lbl").GetComponent<UILabel>();
    m_flawlessHyphenLbl    = labelsLayout.FindChild("Flawless_games").FindChild("flawless_hyphen_lbl").GetComponent<UILabel>();
    m_totalInsaneLbl       = labelsLayout.FindChild("Total_Insane_Rounds").FindChild("score_lbl").GetComponent<UILabel>();
    m_totalPlayLbl         = labelsLayout.FindChild("Total_Play_Time").FindChild("score_lbl").GetComponent<UILabel>();

    // Percentile and progress panels
    Transform percentileAndProgressPanel = labelPanel.FindChild("Percentile-Difficulty_container");
    m_percentileWidget     = percentileAndProgressPanel.FindChild("percentile_widget").GetComponent<UIWidget>();
    m_percentileDescLbl    = m_percentileWidget.transform.FindChild("percentile_desc_lbl").GetComponent<UILabel>();
    m_percentilePanel      = m_percentileWidget.transform.FindChild("percentile_panel").GetComponent<UIPanel>();
    m_percentileLbl        = m_percentileWidget.transform.FindChild("percentile-lbl").GetComponent<UILabel>();
    m_percentileFill       = m_percentilePanel.transform.FindChild("percentile").FindChild("percentile-fill").GetComponent<UISprite>();

    m_difficultyWidget       = percentileAndProgressPanel.FindChild("difficulty_widget").GetComponent<UIWidget>();
    m_difficultyPanel        = m_difficultyWidget.transform.FindChild("difficulty_panel").GetComponent<UIPanel>();
    m_difficultyPointer      = m_difficultyPanel.transform.FindChild("difficulty-pointer").GetComponent<UISprite>();
    // One sprite per child in child order; SetDifficulty indexes this array by rank value, so the
    // children must be ordered by rank.
    m_difficultyPointerSprites = new UISprite[m_difficultyPointer.transform.childCount];
    for (int i = 0; i < m_difficultyPointer.transform.childCount; i++) {
      m_difficultyPointerSprites[i] = m_difficultyPointer.transform.GetChild(i).GetComponent<UISprite>();
    }

    // Graph Buttons and Lines
    Transform statContentsPanel    = transform.FindChild("stat-contents-panel");
    m_graphMonthlyBtn      = statContentsPanel.FindChild("graph-btn-right-socket").FindChild("graph-btn-right").GetComponent<UIButton>();
    m_graphWeeklyBtn       = statContentsPanel.FindChild("graph-btn-left-socket").FindChild("graph-btn-left").GetComponent<UIButton>();
    m_graphMonhtlyBtnSelected = statContentsPanel.FindChild("graph-btn-right-socket").FindChild("right-btn-selected").GetComponent<UISprite>();
    m_graphWeeklyBtnSelected  = statContentsPanel.FindChild("graph-btn-left-socket").FindChild("left-btn-selected").GetComponent<UISprite>();
    m_weekAxisGraph        = GameObject.Find("WeekLineGraph").GetComponent<WMG_Axis_Graph>();
    m_weekSeries           = m_weekAxisGraph.transform.FindChild("Series").GetChild(0).GetComponent<WMG_Series>();
    m_monthAxisGraph       = GameObject.Find("MonthLineGraph").GetComponent<WMG_Axis_Graph>();
    m_monthSeries          = m_monthAxisGraph.transform.FindChild("Series").GetChild(0).GetComponent<WMG_Series>();

    // ScrollView
    m_scrollView = statContentsPanel.GetComponent<UIScrollView>();
  }

  private void SetupRankAngles() {
    m_rankAngles = new Dictionary<SkillRank, float>();
    m_rankAngles.Add(SkillRank.Beginner, 0f);
    m_rankAngles.Add(SkillRank.Novice, -45f);
    m_rankAngles.Add(SkillRank.Advanced, -135f);
    m_rankAngles.Add(SkillRank.Expert, -180f);
  }

  private void SetupScrollView() {
    m_scrollViewInitialPosition = m_scrollView.transform.localPosition;
    m_scrollView.onMomentumMove     = OnMomentumMove;
  }

  /// <summary>
  /// When momentum carries the content below y 0, it springs back to the start position with
  /// strength 0.1.
  /// </summary>
  private void OnMomentumMove() {
    if (m_scrollView.transform.localPosition.y < 0f) {
      SpringPanel.Begin(m_scrollView.gameObject, m_scrollViewInitialPosition, 0.1f);
    }
  }

  /// <summary>
  /// Each call creates a new instance of the atlas prefab loaded from Resources; UpdateGraph gives
  /// its UIAtlas to the grid lines.
  /// </summary>
  private void LoadGridLineAtlas() {
    m_gridLineAtlasPrefab = Resources.Load<GameObject>("Prefabs/Graphs/graph-atlas");
    GameObject atlasObject = GameObject.Instantiate(m_gridLineAtlasPrefab);
    m_gridLineAtlas = atlasObject.GetComponent<UIAtlas>();
  }

  private void LoadGraphVars() {
    m_weekPointWidth = Vars.i.GetInt("minigame_stats_week_graph_point_width");
    m_weekPointHeight = Vars.i.GetInt("minigame_stats_week_graph_point_height");
    m_weekLineXScale = Vars.i.GetFloat("minigame_stats_week_line_x_scale");
    m_monthPointWidth = Vars.i.GetInt("minigame_stats_month_graph_point_width");
    m_monthPointHeight = Vars.i.GetInt("minigame_stats_month_graph_point_height");
    m_monthLineXScale = Vars.i.GetFloat("minigame_stats_month_line_x_scale");
    m_gridLineSpriteName = Vars.i.GetString("minigame_stats_graph_grid_line_sprite_name");
    m_gridLineAlpha = Vars.i.GetFloat("minigame_stats_graph_grid_line_alpha");
  }

	/// <summary>
	/// The call order is load-bearing. SetGems sets m_skillColor, which SetupWeekData and
	/// SetupMonthData use for sprite names. SetPressedButton makes weekly the current button, so a
	/// later left-button click is ignored and CurrentBtnName reports "week" to match
	/// ShowWeekSeries.
	/// </summary>
	public void Show(string _gameID, Action<string, bool> _hidePanelFunc) {
    m_gameID = _gameID;
    m_hidePanelFunc = _hidePanelFunc;
    int gamesPlayed = ZENLALIAMetrics.Instance.GetGamesPlayed(m_gameID);
    SetGems(m_gameID);
    SetStars(m_gameID, gamesPlayed);
    SetLabels(m_gameID, gamesPlayed);
    SetPercentile(m_gameID);
    SetDifficulty(m_gameID);
    SetPressedButton(m_graphWeeklyBtn);
    SetupWeekData(m_gameID);
    SetupMonthData(m_gameID);
    ShowWeekSeries();
    SlideIn();
    InitPanel();
  }

  protected sealed override void InitializeCustom() {
    var shownFlagHelper = ServicesByType.GetService<StorageFlagHelper>();
    shownFlagHelper.RecordFlag(kPanelShown);
  }

  protected sealed override void EnableCustom() {}
  protected sealed override void DisableCustom() {}
  protected sealed override void OnCloseCustom() {}

  protected sealed override ZENLALIA.Flow.PanelActions DefaultActionPack {
    get {
      return new ZENLALIA.Flow.PanelActions();
    }
  }

  public override string PanelID {
    get {
      return MiniGameStats.Name;
    }
  }

  /// <summary>
  /// Only plays the click and hands ("press", true) to the caller's function; it does not slide the
  /// panel out itself.
  /// </summary>
  public void Hide() {
    SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
    m_hidePanelFunc("press", true);
  }

  private void BackButtonPressed() {
    Hide();
  }

  private void SetLabels(string gameId, int gamesPlayed) {
    m_headerTitleLbl.text     = MinigameInfo.GetName(gameId).ToUpper();
    m_headerSkillLbl.text     = MinigameInfo.GetPrimarySkill(gameId).ToUpper();
    m_bestScoreLbl.text       = ZENLALIAMetrics.Instance.GetBestScore(gameId).ToString();
    m_avgScoreLbl.text        = ZENLALIAMetrics.Instance.GetAvgScore(gameId).ToString();
    m_gamesPlayedScoreLbl.text = gamesPlayed.ToString();
    SetAccuracy(gameId, gamesPlayed, m_accuracyScoreLbl, m_accuracyHyphenLbl);
    SetFlawless(gameId, gamesPlayed, m_flawlessScoreLbl, m_flawlessHyphenLbl);
    m_totalInsaneLbl.text     = ZENLALIAMetrics.Instance.GetTotalInsaneRoundsReached(gameId).ToString();
    m_totalPlayLbl.text       = AppCommon.GetFormattedTimeFromSeconds(ZENLALIAMetrics.Instance.GetTotalDuration(gameId));
  }

  private void SetGems(string gameId) {
    m_skill = MinigameInfo.GetPrimarySkill(gameId);
    m_skillColor = MinigameInfo.GetSkillColor(m_skill);
    for (int i = 0; i < m_frameGems.Length; i++) {
      m_frameGems[i].spriteName = CreateGemColorName(i);
    }
  }

  /// <summary>
  /// Stars are laid out from the end of the sprite array: loop index i writes sprite
  /// maxStarsAvailable - i - 1. For example, if the best rank allows 3 stars out of a maximum of 5
  /// and 2 were earned, sprites 4, 3 and 2 are visible, sprite 4 is an empty socket (only i 0 is
  /// below 3 - 2), and sprites 1 and 0 are hidden. The sprite array must hold at least
  /// maxStarsAvailable entries.
  /// </summary>
  private void SetStars(string _gameId, int _gamesPlayed) {
    IPair<SkillRank, float> bestStars    = ZENLALIAMetrics.Instance.GetBestStars(_gameId);
    SkillRank bestRank                   = bestStars.First;
    int starsEarned                      = (int)bestStars.Second;
    int starsInAction                    = SkillRankUtils.GetTotalStarsForSkillRank(bestRank);
    int maxStarsAvailable                = SkillRankUtils.GetTotalStarsForSkillRank(SkillRankUtils.BestRank);

    // Clamps the earned count to the rank's total, so the empty count below never goes negative.
    if ( starsEarned > starsInAction ) {
      starsEarned = starsInAction;
    }

    // With no games played, the sprites are hidden and a "-" label is shown instead.
    if ( _gamesPlayed > 0 ) {
      StarType starType = SkillRankUtils.GetSkillRankStarType(bestRank);
      for ( int i = 0; i < maxStarsAvailable; i++ ) {
        int transitedStarIndex  = maxStarsAvailable - i - 1;

        bool isVisibleStar      = i < starsInAction;
        float starAlpha         = isVisibleStar ? 1.0f : 0.0f;
        m_bestStarsSprites[transitedStarIndex].alpha  = starAlpha;

        bool isStarEmpty        = i < starsInAction - starsEarned;
        m_bestStarsSprites[transitedStarIndex].spriteName = GetStarSpriteNameByType(starType, isStarEmpty);
      }
      m_bestStarsLabel.alpha = 0.0f;
    } else {
      ShowNoStarsSign();
    }
  }

  /// <summary>
  /// Filled stars use the lowercased enum name, e.g. a value named Gold gives "star_gold_small".
  /// </summary>
  private string GetStarSpriteNameByType(StarType _type, bool _isEmpty) {
    if (_isEmpty) {
      return "practice-star-socket";
    }

    return string.Format("star_{0}_small", _type.ToString().ToLowerInvariant());
  }

  private void ShowNoStarsSign() {
    m_bestStarsLabel.text    = "-";
    m_bestStarsLabel.alpha   = 1.0f;
    for ( int i = 0; i < m_bestStarsSprites.Length; i++ ) {
      m_bestStarsSprites[i].alpha = 0.0f;
    }
  }

  /// <summary>
  /// The average is a fraction scaled to percent and truncated, e.g. 0.876 becomes 87.6 and is
  /// shown as "87%".
  /// </summary>
  private void SetAccuracy(string _gameID, int _gamesPlayed, UILabel _label, UILabel _hyphenLabel) {
    float avgAccuracy = ZENLALIAMetrics.Instance.GetAvgAccuracy(_gameID);
    avgAccuracy = avgAccuracy * 100;
    SetLabelOrHyphen(GetPercentageText((int)avgAccuracy), _gamesPlayed > 0, _label, _hyphenLabel);
  }

  /// <summary>
  /// For example, 3 flawless out of 8 games gives 37.5, shown as "37%". With zero games the
  /// division still runs, but the predicate is false, so only the hyphen is shown.
  /// </summary>
  private void SetFlawless(string gameId, int gamesPlayed, UILabel flawlessLbl, UILabel flawlessHyphenLbl) {
    int flawless = ZENLALIAMetrics.Instance.GetFlawless(gameId);
    float flawlessPcnt = (flawless / (float)gamesPlayed) * 100;
    SetLabelOrHyphen(GetPercentageText((int)flawlessPcnt), gamesPlayed > 0, flawlessLbl, flawlessHyphenLbl);
  }

  /// <summary>
  /// Both labels are made visible first and one is then hidden, so switching to another game never
  /// leaves a label hidden from an earlier Show.
  /// </summary>
  private void SetLabelOrHyphen(string _text, bool _predicate, UILabel _label, UILabel _hyphenLabel) {
    _label.alpha = _hyphenLabel.alpha = 100;
    if (_predicate) {
      _hyphenLabel.alpha = 0;
      _label.text = _text;
    } else {
      _label.alpha = 0;
      _hyphenLabel.text = "-";
    }
  }

  /// <summary>
  /// The fill turns by -180 degrees times the percentile fraction, e.g. 40 gives -72. Rotate is
  /// relative to the current rotation, which Reset sets back to 180 on SlideOut.
  /// </summary>
  private void SetPercentile(string gameId) {
    PercentileInfo percentileInfo = GetPercentileInfo(gameId);
    var percentileVal             = percentileInfo.Value;
    float angle                   = -180 * (0.01f * percentileVal);
    
    (m_percentileFill).transform.Rotate(new Vector3(0, 0, angle));

    string percentileText     = GetPercentileText((int)percentileVal, percentileInfo.IsLive);
    m_percentileLbl.text      = percentileText;
    string percentileDescText = GetPercentileDescText(percentileText, percentileInfo.IsLive);
    m_percentileDescLbl.text  = percentileDescText;

    // Exposes the shown text and the live state to tooltips.
    TooltipMgr.Instance.SetVars("percentile", percentileText, "percentile_status", TooltipConsts.GetBoolString(percentileInfo.IsLive));
  }

  /// <summary>
  /// A real percentile is requested only in Online connection mode; any other mode gets the offline
  /// unknown value.
  /// </summary>
  private PercentileInfo GetPercentileInfo(string _gameID) {
    return Luminus.Instance.ConnectionMode == Brimenex.ConnectionMode.AbstractConnectionMode.Mode.Online
      ? ServicesByType.GetService<ICompetitionStatsProvider>().GetMinigameScorePercentile(_gameID)
      : PercentileInfo.GetUnknownOffline(_gameID);
  }

  /// <summary>
  /// Unlike the percentile fill, the pointer gets an absolute rotation. All pointer child sprites
  /// are hidden, then only the one at the rank's value is shown.
  /// </summary>
  private void SetDifficulty(string gameId) {
    var rankProgressService = ServicesByType.GetService<IProgressStatsProvider>();
    var skillRank           = rankProgressService.GetMinigameSkillRank(gameId);
    var progressAngle       = GetDifficultyProgressionAngle(gameId, skillRank);
    m_difficultyPointer.transform.localRotation = Quaternion.Euler(0, 0, progressAngle);

    for (int i = 0; i < m_difficultyPointerSprites.Length; i++) {
      m_difficultyPointerSprites[i].alpha = 0;
    }

    m_difficultyPointerSprites[skillRank.GetRankValue()].alpha = 1;

    TooltipMgr.Instance.SetVars("minigame", gameId, "difficulty_level", skillRank.ToString());
  }

  /// <summary>
  /// Each rank owns a 45-degree segment of the dial. The raw index is divided by 1000, so 450
  /// becomes 0.45. If the thresholds place that index in a different rank than the stored one, the
  /// pointer sits at the end of the stored rank's segment. Otherwise it moves within the segment in
  /// proportion to the index. With thresholds 0, 0.3, 0.6, 0.85, rank value 1 and index 0.45, the
  /// offset is (0.15 / 0.3) * 45 = 22.5, so the angle is 67.5, returned as -67.5.
  /// </summary>
  private float GetDifficultyProgressionAngle(string gameId, SkillRank skillRank) {
    int rawSkillIndex       = ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillIndex(gameId);
    float skillIndex        = rawSkillIndex / 1000.0f;
    var thresholds          = ServicesByType.GetService<ISkillRankDifficultyPercentProvider>().Thresholds;
    float rotationAngle     = 0;

    var skillRankThreshold = GetActualSkillRank(skillIndex, thresholds);

    if (skillRankThreshold != skillRank) {
      rotationAngle = (skillRank.GetRankValue() + 1) * 45f;
    } else {
      var thresholdBegin = thresholds[skillRank.GetRankValue()];
      var nextSkillRank = skillRank.GetNextRank();
      // When the next rank is Expert, the segment ends at 1.0 instead of at a threshold.
      var thresholdEnd = nextSkillRank == SkillRank.Expert 
        ? 1.0f 
        : thresholds[nextSkillRank.GetRankValue()];

      float rotationOffset = 0;

      // An index of 1.0 or more fills the whole segment rather than going past it.
      if (skillIndex >= 1.0f) {
        rotationOffset = 45f;
      } else {
        rotationOffset = (((float)skillIndex - thresholdBegin) / (thresholdEnd - thresholdBegin)) * 45f;
      }

      rotationAngle = rotationOffset + ((skillRank.GetRankValue()) * 45f);
    }
    return -rotationAngle;
  }
  
  /// <summary>
  /// Scans thresholds from highest to lowest and takes the first one the index reaches. For
  /// example, 0.7 against 0, 0.3, 0.6, 0.85 gives 2. An index below every threshold falls back to
  /// rank value 0.
  /// </summary>
  private SkillRank GetActualSkillRank(float _index, IList<float> _thresholds) {
    var rank = 0;
    for (int i = _thresholds.Count - 1; i >= 0; i--) {
      if (_index >= _thresholds[i]) {
        rank = i;
        break;
      }
    }
    return SkillRankUtils.GetRankByValue(rank);
  }

  /// <summary>
  /// For example, colour "blue" and gem 1 give "skill_gems/blue_tr".
  /// </summary>
  private string CreateGemColorName(int gemIndex) {
    return skillGemPrefix + m_skillColor + skillGemPostfixes[gemIndex];
  }

  /// <summary>
  /// Called by SlideOut so the next Show starts with plain buttons, the percentile fill at its base
  /// rotation of 180, and the list springing back to its start.
  /// </summary>
  private void Reset() {
    ResetButtons();
    m_percentileFill.transform.localRotation = Quaternion.Euler(0, 0, 180);
    SpringPanel.Begin(m_scrollView.gameObject, m_scrollViewInitialPosition, 0.1f);
  }

  /// <summary>
  /// Does nothing but play the click sound if monthly is already current, so repeated presses
  /// neither redraw nor send analytics. The active button takes the "_d" sprite and the other
  /// returns to the plain one.
  /// </summary>
  public void OnGraphRightButtonClick() {
    SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
    if (m_currentButton != m_graphMonthlyBtn) {
      m_currentButton = m_graphMonthlyBtn;
      m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn_d";
      m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn";
      m_graphMonthlyBtn.SetState(UIButtonColor.State.Pressed, true);
      m_graphWeeklyBtn.SetState(UIButtonColor.State.Normal, true);
      ShowMonthSeries();

      ZENLALIAAnalytics.instance.GraphUpdatedByButton(m_gameID, CurrentBtnName, MiniGameStats.Name);
    }
  }

  /// <summary>
  /// Mirror of the right-button handler for the weekly graph.
  /// </summary>
  public void OnGraphLeftButtonClick() {
    SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
    if (m_currentButton != m_graphWeeklyBtn) {
      m_currentButton = m_graphWeeklyBtn;
      m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn_d";
      m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn";
      m_graphWeeklyBtn.SetState(UIButtonColor.State.Pressed, true);
      m_graphMonthlyBtn.SetState(UIButtonColor.State.Normal, true);
      ShowWeekSeries();

      ZENLALIAAnalytics.instance.GraphUpdatedByButton(m_gameID, CurrentBtnName, MiniGameStats.Name);
    }
  }

  // when any panel opens or closes we need to enable or disable the list panel
  private void ActivateScrollingList(bool _slideIn) {
    if (m_scrollingList != null) {
      m_scrollingList.SetActive(!_slideIn);
    }
  }

  /// <summary>
  /// Any running animation on the panel is cancelled first so an unfinished slide-out does not
  /// fight the slide-in. After the same travel duration, the scrolling list behind is deactivated.
  /// </summary>
  private void SlideIn() {
    sliding = true;
    active = true;


    GetComponent<Collider2D>().enabled = true;
    gameObject.SetActive( true );

    Anims.Cancel( gameObject );
    Anims.Perform( gameObject, new Anims.Action[] { new Anims.ActionEase( new Anims.MoveTo( Vars.i.GetFloat( "freeplay_stats_panel_travel_dur" ), showPos ), Interpolation.type.SineOut ) } );
    Anims.PerformAfterDelay( new Anims.Callback( delegate {
      ActivateScrollingList(true);
    } ), this, Vars.i.GetFloat( "freeplay_stats_panel_travel_dur" ) );
  }

  /// <summary>
  /// Unregisters the back handler and reactivates the scrolling list at once, before the panel
  /// starts moving. The collider is disabled so the panel stops taking input while it slides away.
  /// </summary>
  public void SlideOut() {
    HardKeyInput.instance.RemoveBackHandler(BackButtonPressed);
    GenericPanelMgr.HandlePanelClosed( this );

    ActivateScrollingList(false);
    Reset();

    GetComponent<Collider2D>().enabled = false;
    active = false;

    Anims.Cancel( gameObject );
    Anims.Perform( new Anims.Action[] { new Anims.ActionEase( new Anims.MoveTo(
      Vars.i.GetFloat( "freeplay_stats_panel_travel_dur" ), hiddenPos ), Interpolation.type.SineOut ) }, gameObject );
  }

  /// <summary>
  /// Only the given button is changed; Show passes the weekly one, which SlideOut has already
  /// returned to normal through Reset.
  /// </summary>
  private void SetPressedButton(UIButton _button) {
    m_currentButton = _button;
    m_currentButton.normalSprite = "statsPanel/graph-btn";
    m_currentButton.SetState(UIButtonColor.State.Pressed, true);
  }

  private void ResetButtons() {
    m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn";
    m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn";
    
    m_graphWeeklyBtn.SetState(UIButtonColor.State.Normal, true);
    m_graphMonthlyBtn.SetState(UIButtonColor.State.Normal, true);
  }

  /// <summary>
  /// The graph's axis, bounds and point values are set and refreshed before UpdateGraph, which
  /// styles the sprites it finds under the series' node and link parents. The week axis gets one
  /// tick per data point.
  /// </summary>
  private void SetupWeekData(string _gameID) {
    var provider = ServicesByType.GetService<IHistoricalDataProvider>().PlayerHistory;
    m_weekGroups = GetWeekDays();
    var weekData = GetWeekData(provider, _gameID);

    m_yWeekMaxValue = weekData.GetNormalizedMax();
    m_yWeekMinValue = weekData.GetNormalizedMin();

    m_weekData = weekData.VectorData.ToList();
    m_weekAxisGraph.groups = m_weekGroups;
    m_weekAxisGraph.useGroups = false;
    m_weekAxisGraph.xAxisNumTicks = m_weekData.Count;

    if (FirstTimePlaying(m_weekData)) {
      m_yWeekMaxValue = 75;
    }

    m_weekAxisGraph.yAxisMinValue = m_yWeekMinValue;
    m_weekAxisGraph.yAxisMaxValue = m_yWeekMaxValue;
    m_weekAxisGraph.legend.gameObject.SetActive(false);
    m_weekSeries.pointValues = m_weekData;
    m_weekAxisGraph.Refresh();
    string graphPointSpriteName = GetColorSpriteName(m_skillColor, "marker");
    string graphLineSpriteName = GetColorSpriteName(m_skillColor, "line");
    UpdateGraph(m_weekAxisGraph, m_weekSeries, m_weekData, graphPointSpriteName, Color.white, m_weekPointWidth, m_weekPointHeight, graphLineSpriteName, m_weekLineXScale, m_gridLineAtlas, m_gridLineSpriteName, m_gridLineAlpha);
  }

  private string GetColorSpriteName(string _skillColor, string _postfix) {
    return string.Format("{0}_{1}", _skillColor, _postfix);
  }

  private void SetupMonthData(string _gameID) {
    var provider = ServicesByType.GetService<IHistoricalDataProvider>().PlayerHistory;
    // Five labels, the last empty; the month axis gets one tick per label rather than per data
    // point.
    m_monthGroups = new List<string>{"W1","W2","W3","W4", string.Empty};
    var monthData = GetMonthData(provider, _gameID);

    m_yMonthMaxValue = monthData.GetNormalizedMax();
    m_yMonthMinValue = monthData.GetNormalizedMin();

    m_monthData = monthData.VectorData.ToList();
    m_monthAxisGraph.groups = m_monthGroups;
    m_monthAxisGraph.useGroups = false;
    m_monthAxisGraph.xAxisNumTicks = m_monthGroups.Count;

    if (FirstTimePlaying(m_monthData)) {
      m_yMonthMaxValue = 75;
    }

    m_monthAxisGraph.yAxisMinValue = m_yMonthMinValue;
    m_monthAxisGraph.yAxisMaxValue = m_yMonthMaxValue;
    m_monthAxisGraph.legend.gameObject.SetActive(false);
    m_monthSeries.pointColor = Color.white;
    m_monthSeries.pointValues = m_monthData;
    m_monthAxisGraph.Refresh();

    string graphPointSpriteName = GetColorSpriteName(m_skillColor, "marker");
    string graphLineSpriteName = GetColorSpriteName(m_skillColor, "line");
    UpdateGraph(m_monthAxisGraph, m_monthSeries, m_monthData, graphPointSpriteName, Color.white, m_monthPointWidth, m_monthPointHeight, graphLineSpriteName, m_monthLineXScale, m_gridLineAtlas, m_gridLineSpriteName, m_gridLineAlpha);
  }

  private void ShowWeekSeries() {
    m_weekAxisGraph.gameObject.SetActive(true);
    m_monthAxisGraph.gameObject.SetActive(false);
  }

  private void ShowMonthSeries() {
    m_weekAxisGraph.gameObject.SetActive(false);
    m_monthAxisGraph.gameObject.SetActive(true);
  }

  /// <summary>
  /// Node sprites are matched to data by position, so the node count must not exceed the data
  /// count. Nodes whose value is zero are hidden instead of styled. Links are stretched in x and
  /// given the line sprite. Both sets of grid lines take the loaded atlas, sprite and alpha.
  /// </summary>
  private void UpdateGraph(WMG_Axis_Graph _graph, WMG_Series _series, List<Vector2> _seriesData, string _pointSpriteName, Color _pointSpriteColor, int _pointWidth, int _pointHeight, string _lineSpriteName, float _linkXScale, UIAtlas _gridLineAtlas, string _gridLineSpriteName, float _gridLineAlpha) {
    // Node
    UISprite[] nodeSprites = _series.nodeParent.GetComponentsInChildren<UISprite>();
    for (int i = 0; i < nodeSprites.Length; i++) {
      UISprite nodeSprite = nodeSprites[i];
      if (_seriesData[i].y != 0) {
        nodeSprite.color = _pointSpriteColor;
        nodeSprite.spriteName = _pointSpriteName;
        nodeSprite.width = _pointWidth;
        nodeSprite.height = _pointHeight;
      } else {
        nodeSprite.alpha = 0;
      }
    }

    // Link
    Transform linkParent = _series.linkParent.transform;
    for (int i = 0; i < linkParent.childCount; i++) {
      Transform link = linkParent.GetChild(i).transform;
      Vector3 localScale = link.localScale;
      localScale.x = _linkXScale;
      link.localScale = localScale;
      link.GetComponent<UISprite>().spriteName = _lineSpriteName;
    }

    // Horizontal Grid Lines
    UISprite[] hLines = _graph.horizontalGridLines.GetComponentsInChildren<UISprite>();
    foreach (UISprite hLine in hLines) {
      hLine.atlas = _gridLineAtlas;
      hLine.spriteName = _gridLineSpriteName;
      hLine.alpha = _gridLineAlpha;
    }

    // Vertical Grid Lines
    UISprite[] vLines = _graph.verticalGridLines.GetComponentsInChildren<UISprite>();
    foreach (UISprite vLine in vLines) {
      vLine.atlas = _gridLineAtlas;
      vLine.spriteName = _gridLineSpriteName;
      vLine.alpha = _gridLineAlpha;
    }
  }

  private GraphSeriesData GetWeekData(HistoryEntryCollection _playerHistory, string _gameID) {
    return m_graphDataProvider.Get(_playerHistory, _gameID, m_numWeekPreviousDays);
  }

  /// <summary>
  /// Keeps the first three characters of each day name, e.g. "Monday" becomes "Mon"; a name shorter
  /// than three characters would make Substring throw.
  /// </summary>
  private List<string> GetWeekDays() {
    return DateUtils.GetPreviousDaysOfWeek(DateTime.Now, m_numWeekPreviousDays)
    .Select(day => day.Substring(0, 3))
    .ToList();
  }

  private GraphSeriesData GetMonthData(HistoryEntryCollection _playerHistory, string _gameID) {
    return m_graphDataProvider.Get(_playerHistory, _gameID, m_numMonthPreviousDays);
  }

  // Did Player Never Played Before?
  private bool FirstTimePlaying(IList<Vector2> _data) {
    bool firstTimePlaying = true;
    for (int i = 0; i < _data.Count; i++) {
      if (_data[i].y != 0) {
        firstTimePlaying = false;
        break;
      }
    }
    return firstTimePlaying;
  }

  private string GetPercentageText(int _score) {
    return string.Format("{0}%", _score.ToString());
  }

  /// <summary>
  /// When the percentile is not live, the shown text is "0%" whatever the score.
  /// </summary>
  private string GetPercentileText(int _score, bool _isLive) { 
    if (!_isLive) {
      return "0%";
    }
    return string.Format("{0}%", _score.ToString());
  }

  /// <summary>
  /// The translated live description has the percentile text placed in its {0} slot.
  /// </summary>
  private string GetPercentileDescText(string _percentile, bool _isLive) {
    if (!_isLive) {
      return TextManager.Translate("statsPanel_percentile_desc_offline");
    }
    return string.Format(TextManager.Translate("statsPanel_percentile_desc"), _percentile);
  }

  /// <summary>
  /// Anything other than the weekly button, including null, reads as "month".
  /// </summary>
  private string CurrentBtnName {
    get { return m_currentButton == m_graphWeeklyBtn ? "week" : "month"; }
  }

  public bool IsActive() {
    return active;
  }
}
