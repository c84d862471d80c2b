/*
 * Shows the player's profile screen: a header with level, XP bar, name, portrait and voucher
 * counts; a weekly or monthly line graph of one skill's history, with the skill chosen from a
 * scrollable list of labels; two sets of skill indicators; and a second tab that hosts the petbot
 * panel. Initialize must run first. It reads config into fields, resolves every child widget by
 * name, wires the handlers, and then schedules FirstTimeShow for a later update, which fills the
 * graphs and fades the panel in. The selected skill index, the selected graph button and the
 * current tab are shared state, read by the graph, analytics and panel-ID code. Closing dispatches
 * a hidden event and destroys the object, and OnDestroy then unregisters from the picture and
 * login helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Social;
using ValleRia.PersistentStorage;
using ValleRia.Tick;
using ValleRia.Utils.Date;

using ZENLALIA;
using ZENLALIA.Flow;
using ZENLALIA.History;
using Brimenex.Events;
using ServicesByType = ValleRia.Application.ServicesByType;

/// <summary>
/// Acts as its own event dispatcher by forwarding every IEventDispatcher call to an inner
/// EventDispatcher. It also receives notify calls from the three account helpers it registers with
/// in Initialize.
/// </summary>
public class ProfilePanel : AbstractPanel, IEventDispatcher, IEventReceiver
{
	/// <summary>
	/// Returned as the panel ID while the Performance tab is shown, and passed as the panel name to
	/// the graph analytics calls.
	/// </summary>
	public const string Name = "ProfilePanel";
	/// <summary>
	/// Flag key recorded through StorageFlagHelper whenever InitializeCustom runs.
	/// </summary>
	public const string kPanelShown = "profile_panel_shown";

	/// <summary>
	/// Graph toggle currently selected. UpdateGraph and CurrentBtnName only compare it with the
	/// weekly button, so any other value, null included, is treated as monthly.
	/// </summary>
	private UIButton m_currentButton;
	/// <summary>
	/// Day count passed to the data providers and to GetWeekDays for the week graph.
	/// </summary>
	private const int m_numWeekPreviousDays = 6;
	/// <summary>
	/// Day count passed to the data providers for the month graph.
	/// </summary>
	private const int m_numMonthPreviousDays = 27;
	/// <summary>
	/// Pixel width of a full XP bar. It is read from config, and SetVIPSprites replaces it with 288
	/// for FreePass players; RefreshLevel multiplies the fill fraction by it.
	/// </summary>
	private float m_levelFillWidth;
    private const string  SND_PROFILE_PANEL_OPEN = "SND_PROFILE_PANEL_OPEN";
    private const string SND_PROFILE_PANEL_CLOSE = "SND_PROFILE_PANEL_CLOSE";

    // scroll
    private string[] m_skillIDs;
    /// <summary>
    /// Index into m_skillIDs of the skill the graphs show. It is set from the label scroll position
    /// and read through CurrentSkill.
    /// </summary>
    private int m_currentSkill;

    // Event Listener
    private EventDispatcher m_eventDispatcher;

    // graph data providers
    private IGraphSeriesDataProvider m_categoryDataProvider;
    /// <summary>
    /// Used only for the "overall" category; m_categoryDataProvider serves every other skill ID.
    /// </summary>
    private IGraphSeriesDataProvider m_globalDataProvider;
 
    //References
    private UISprite m_levelPortrait;
    private UITexture m_portraitTexture;
    private UISprite m_levelSprite;
    private UILabel m_levelLbl;
    private UISprite m_levelBarSprite;
    private UISprite m_levelBarFill;
    private UISprite m_levelIndicator;
    private UILabel m_nameLbl;
    private UILabel m_xpToLevelLbl;
    private UIButton m_closeButton;
    private UILabel m_premiumVouchersLbl;
    private UILabel m_relaxedVouchersLbl;
    private ProfileSkillIndicator[] m_skillIndicators;
    private ProfileSkillIndicator[] m_perfomanceIndicators;

    // graph buttons & sprites
    private UIButton m_graphMonthlyBtn;
    private UIButton m_graphWeeklyBtn;
    private UISprite m_graphRightBtnSelected;
    private UISprite m_graphLeftBtnSelected;

    private WMG_Axis_Graph m_weekAxisGraph;
    private WMG_Series m_weekSeries;
    private List<string> m_weekGroups;
    private List<Vector2> m_weekData;

    private WMG_Axis_Graph m_monthAxisGraph;
    private WMG_Series m_monthSeries;
    private List<string> m_monthGroups;
    private List<Vector2> m_monthData;
    private float m_yWeekMaxValue;
    private float m_yWeekMinValue;
    private float m_yMonthMaxValue;
    private float m_yMonthMinValue;

    //grid line atlas
    private GameObject m_gridLineAtlasPrefab;
    private UIAtlas m_gridLineAtlas;

    // graph settings
    private int m_weekPointWidth;
    private int m_weekPointHeight;
    private float m_weekLineXScale;
    private int m_monthPointWidth;
    private int m_monthPointHeight;
    private float m_monthLineXScale;
    private string m_gridLineSpriteName;
    private float m_gridLineAlpha;

    // scroll stuff
    private UILabel m_graphNameLbl;
    private UIScrollView m_graphLblScrollView;
    private UILabel[] m_graphNameLbls;
    private string[] m_graphNames;
    /// <summary>
    /// Set when a label drag starts, so OnDragFinished only snaps after a drag that began on this
    /// scroll view.
    /// </summary>
    private bool m_dragStarted;
    /// <summary>
    /// Label scroll view position captured at setup. It is the zero point for label index math and
    /// the snap target for the first skill.
    /// </summary>
    private Vector3 m_scrollInitialPosition;
    /// <summary>
    /// Vertical distance from one skill label to the next, taken as the first label's height.
    /// </summary>
    private float m_scrollOffset;
    /// <summary>
    /// Half of the spacing. GetLabelIndex adds it before dividing, so the nearest label is chosen
    /// rather than the one below.
    /// </summary>
    private float m_scrollOffsetDiv2;

    // bottom buttons
    UIWidget m_bottomButtonsPanel;
    UIGrid m_bottomButtonsGrid;
    UIButton m_perfomanceBtn;
    UIButton m_socialBtn;
    UIButton m_perksBtn;
    /// <summary>
    /// Lit dot shown on the active tab's bottom button; only Performance and Perks get entries.
    /// </summary>
    Dictionary<Tab, UISprite> m_navigationDots;

    // scroll navigator
    private ScrollingNavigator m_navigator;
    private UIScrollView m_scrollView; 

    private List<Action> m_onBack;

    private PetbotPanel m_petBotPanel;

    private Transform m_performancePanelTransform;
    private Transform m_petbotPanelTransform;    

    /// <summary>
    /// Tab now on screen; CurrentPanelName, and through it PanelID, depend on it.
    /// </summary>
    private Tab m_currentTab;    
    /// <summary>
    /// Root transform per tab, filled by SetupPanelTransforms with Performance and Perks only.
    /// </summary>
    private Dictionary<Tab, Transform> m_panelTransforms;

    public enum Tab
    {
        Performance,
        Social,
        Perks
    }

    public ProfilePanel()
    {
    }

    public void Initialize()
    {		
		// The inner dispatcher must exist before any DispatchEvent or AddListener call; it starts
		// with the current scene as its listener.
		AddPanelListeners();
        SetZ();

		// Kept fully transparent until FirstTimeShow sets alpha back to 1, so half-built graphs
		// are not seen.
		GetComponent<UIPanel>().alpha = 0f;
		SetupGraphDataProviders();
		LoadGridLineAtlas();	
        
        // LoadVars must come before LoadGraphNames and SetupReferences, both of which index
        // m_skillIDs. SetupReferences in turn fills the label array and the tab transforms that
        // SetupScrollView and SetupPanelTransforms read.
        LoadVars();
        LoadGraphNames();
		SetupReferences();
        SetupScrollView();
        SetupPanelTransforms();

        AddButtonHandlers(); 

        InitializePetbotPanel();

        InitPanel();
        
        // Weekly is the starting graph; setting m_currentButton here means CurrentBtnName and
        // UpdateGraph have a defined selection before any scroll or analytics call.
        SetPressedButton(m_graphWeeklyBtn);
        Refresh();
        RefreshSkillIndicators();
        RefreshPerfomanceIndicators();
        UpdateProfilePic();

        // Registrations for notify callbacks such as profile picture ready and account login;
        // OnDestroy removes the same three.
        ZENLALIAFacebookHelper.Instance.AddListener(this);
        ACBFBLumHelper.Instance.AddListener(this);
        ZENLALIA.ZENLALIAGoogleAccountHelper.Instance.AddListener(this);

        // The tiny delay moves graph filling, the fade-in and the open sound into a later update,
        // after all of Initialize has finished.
        Invoke("FirstTimeShow", 0.0001f);
    }

    void UpdateProfilePic()
    {
        ProfilePicUtils.SetProfilePicture(m_portraitTexture.gameObject, ProfilePicSize.Large);
    }

    protected sealed override void InitializeCustom()
    {                      
        ServicesByType.GetService<StorageFlagHelper>().RecordFlag(kPanelShown);
    }

    protected sealed override void EnableCustom()
    {        
    }

    protected sealed override void DisableCustom()
    {
    }

    /// <summary>
    /// Order matters here. The hidden event is dispatched while the object still exists, and the
    /// performance indicators are stopped before Destroy. Unity's Destroy takes effect at the end
    /// of the frame, so the close sound and the status panel re-enable below still run.
    /// </summary>
    protected sealed override void OnCloseCustom()
    {        
        DispatchEvent(CreateProfilePanelHidden(this));        

        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
        StopPerformanceIndicators();

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        ActionFactory.CreatePlaySound(SND_PROFILE_PANEL_CLOSE, false).Execute();

        StatusPanelManager.EnablePanel(true);
    }

    protected override void OpenSection(string _sectionID)
    {
        // The tab switch runs 20 ms later through TickHelper instead of right away; the ID is
        // matched in DoOpenSection.
        TickHelper.SetTimeout(TimeSpan.FromMilliseconds(20), (dt) => DoOpenSection(_sectionID));
    }

    /// <summary>
    /// A section ID must equal an enum member name exactly, such as "Perks". Any other string
    /// leaves the tab unchanged.
    /// </summary>
    void DoOpenSection(string _sectionID)
    {
        if (_sectionID == Tab.Performance.ToString())
        {
            SetTab(Tab.Performance);
        }
        else if (_sectionID == Tab.Perks.ToString())
        {
            SetTab(Tab.Perks);
        }
        else if (_sectionID == Tab.Social.ToString())
        {
            SetTab(Tab.Social);
        }
    }

    protected sealed override PanelActions DefaultActionPack
    {
        get
        {
            return new PanelActions();
        }
    }

    public override string PanelID
    {
        // Follows the current tab, so the panel manager sees "PetbotsPanel" while Perks is shown
        // and "ProfilePanel" on Performance.
        get
        {
            return CurrentPanelName;
        }
    }

    private void AddPanelListeners()
    {
        m_eventDispatcher = new EventDispatcher();
        m_eventDispatcher.AddListener(ZENLALIA.Scenes.Scenes.Instance.CurrentScene);
    }

    private void SetZ(){
        Vector3 pos = transform.localPosition;
        // Only z comes from the "profile_panel_z" config value; x and y keep their scene values.
        pos.z = Vars.i.GetFloat("profile_panel_z");
        transform.localPosition = pos;
    }

    private void RefreshSkillIndicators()
    {
        // Indicator i shows skill m_skillIDs[i], so the indicator order in the hierarchy must
        // match the configured skill order. Each pass also publishes that skill's tooltip
        // variables.
        for (int i = 0; i < m_skillIndicators.Length; i++)
        {
            string skill = GetSkillIDByIndex(i);
            int val = GetSkillIndex(skill);
            m_skillIndicators[i].Refresh(val, false);
            SetSkillIndexTooltip(skill, val);
        }
    }

    private void SetSkillIndexTooltip(string _skill, int _index)
    {
        // Flat key/value pairs. For example, skill "speed" with index 42 sets
        // skill_category=speed, skill_index_speed=42 and skill_index_development_speed=none.
        TooltipMgr.Instance.SetVars(new string[]
        {
            "skill_category", _skill,
            "skill_index_" + _skill, _index.ToString(),
            "skill_index_development_" + _skill, "none"
        });
    }

    private void RefreshPerfomanceIndicators()
    {
        // Same index-to-skill mapping as RefreshSkillIndicators, but Refresh gets true and no
        // tooltip is set.
        for (int i = 0; i < m_perfomanceIndicators.Length; i++)
        {
            string skill = GetSkillIDByIndex(i);
            int val = GetSkillIndex(skill);
            m_perfomanceIndicators[i].Refresh(val, true);
        }
    }

    private string GetSkillIDByIndex(int _index)
    {
        return m_skillIDs[_index];
    }

    private int GetSkillIndex(string _id)
    {
        // "overall" is not a category, so it reads the overall performance index instead of a
        // category skill index.
        if (_id == "overall")
        {
            return ServicesByType.GetService<ZENLALIA.IProgressStatsProvider>().GetOverallPerformanceIndex();
        }

        return ServicesByType.GetService<ZENLALIA.IProgressStatsProvider>().GetCategorySkillIndex(_id); 
    }

    private void LoadGraphNames()
    {
        // One display name per configured skill, in the same order as m_skillIDs.
        m_graphNames = new string[m_skillIDs.Length];

        for (int i = 0; i < m_graphNames.Length; i++)
        {
            m_graphNames[i] = GetGraphName(m_skillIDs[i]);
        }
    }

    private string GetGraphName(string _skillID)
    {
        string skillName = string.Empty;

        // "overall" is translated from its own key; every other skill is translated from its
        // color, so a skill whose color is "blue" uses key "profile_skill_blue".
        if (_skillID == "overall")
        {
            skillName = TextManager.Translate("profile_skill_" + _skillID);
        }
        else
        {
            string skillColor = MinigameInfo.GetSkillColor(_skillID);
            skillName = TextManager.Translate("profile_skill_" + skillColor);
        }

        // Capitalizes only the first character, for example "speed" becomes "Speed". The
        // translation must have at least one character for Substring(0, 1).
        skillName = skillName.Substring(0, 1).ToUpperInvariant() + skillName.Substring(1);

        return skillName;
    }

	private void SetupGraphDataProviders()
	{
		m_categoryDataProvider = new CategoryGraphSeriesDataProvider();
		m_globalDataProvider = new GlobalGraphSeriesDataProvider();
	}
    
    void FirstTimeShow()
    {
        // Both graphs are built for the starting skill, and only the week graph is made visible,
        // to match the weekly button set in Initialize.
        SetupWeekData(CurrentSkill);
        SetupMonthData(CurrentSkill);
        ShowWeekSeries();
        
        DispatchEvent(CreateProfilePanelShown(this));
        GetComponent<UIPanel>().alpha = 1f;

        // Uses SetInitialTab instead of SetTab, so the first display sends no panel close/open
        // notice and no tab analytics.
        SetInitialTab(Tab.Performance);
        ActionFactory.CreatePlaySound(SND_PROFILE_PANEL_OPEN, false).Execute();
        ActionFactory.CreateHideLoadingGears().Execute();
    }

    private void SetInitialTab(Tab _tab)
    {
        // Unlike SetTab, this neither returns early for the same tab nor calls GenericPanelMgr; it
        // hides every panel and dot and then shows one.
        m_currentTab = _tab;

        foreach (KeyValuePair<Tab, Transform> kvp in m_panelTransforms)
        {
            kvp.Value.gameObject.SetActive(false);
        }

        foreach (KeyValuePair<Tab, UISprite> kvp in m_navigationDots)
        {
            kvp.Value.gameObject.SetActive(false);
        }

        m_panelTransforms[m_currentTab].gameObject.SetActive(true);
        m_navigationDots[m_currentTab].gameObject.SetActive(true);
    }

    private void SetTab(Tab _tab)
    {
        // Selecting the tab already shown, or one with no panel (Social), does nothing, so no
        // panel close or open notice is sent and no analytics are reported.
        if (m_currentTab == _tab || !m_panelTransforms.ContainsKey(_tab))
        {
            return;
        }

        // Sent before m_currentTab changes, so PanelID still names the old tab; the opened notice
        // after the change names the new one.
        GenericPanelMgr.HandlePanelClosed(this);

        // m_panelTransforms and m_navigationDots only have entries for Performance and Perks.
        m_panelTransforms[m_currentTab].gameObject.SetActive(false);
        m_navigationDots[m_currentTab].gameObject.SetActive(false);

        m_currentTab = _tab;

        m_panelTransforms[m_currentTab].gameObject.SetActive(true);
        m_navigationDots[m_currentTab].gameObject.SetActive(true);

        GenericPanelMgr.HandlePanelOpened(this);

        if (m_currentTab == Tab.Perks)
        {
            // Petbot state is rebuilt every time the Perks tab is entered, not only the first
            // time.
            m_petBotPanel.SetupState();
        }

        SendTabAnalytics(_tab);
    }

    private void SendTabAnalytics(Tab _tab)
    {
        switch (_tab)
        {
            case Tab.Performance:
                ZENLALIAAnalytics.instance.ShowProfilePanel(null);
                break;

            case Tab.Perks:
                ZENLALIAAnalytics.instance.ShowPetbotPanel(null);
                break;

            case Tab.Social:
                ZENLALIAAnalytics.instance.ShowSocialPanel(null);
                break;

            default:
                break;
        }
    }

	private void SetupReferences()
	{
        m_navigationDots = new Dictionary<Tab, UISprite>();
        // Every lookup below uses fixed child names. If a child is renamed, FindChild returns null
        // and the next GetComponent call throws.
        Transform mainPanel = this.transform.FindChild("frame-panel");

        m_performancePanelTransform = mainPanel.FindChild("performance_panel");

        //header
        Transform headerPanel = m_performancePanelTransform.FindChild("header_widget");
        m_levelPortrait = headerPanel.FindChild("level_panel").FindChild("portrait").GetComponent<UISprite>();
		m_portraitTexture = headerPanel.transform.FindChild("portrait_panel").FindChild("portrait_picture").GetComponent<UITexture>();
        m_levelSprite = headerPanel.FindChild("level_panel").FindChild("level").GetComponent<UISprite>();
		m_levelLbl = m_levelSprite.transform.FindChild("level_lbl").GetComponent<UILabel>();
        m_levelBarSprite = headerPanel.FindChild("level-bar").GetComponent<UISprite>();
		m_levelBarFill = m_levelBarSprite.transform.FindChild("level-bar-fill").GetComponent<UISprite>();
        m_levelIndicator = m_levelBarSprite.transform.FindChild("indicator").GetComponent<UISprite>();
		m_nameLbl = headerPanel.FindChild("name_lbl").GetComponent<UILabel>();
		m_xpToLevelLbl = headerPanel.FindChild("xp-to-level_lbl").GetComponent<UILabel>();
		m_closeButton = headerPanel.FindChild("close-btn").GetComponent<UIButton>();
		m_premiumVouchersLbl = headerPanel.Find("icon-premium_access_voucher").Find("count_lbl").GetComponent<UILabel>();
		m_relaxedVouchersLbl = headerPanel.Find("icon-relaxed_mode_voucher").Find("count_lbl").GetComponent<UILabel>();        
		
        // middle
        Transform contentPanel = m_performancePanelTransform.FindChild("content_panel");
		Transform overallPerfPanel = contentPanel.FindChild("overall-performance");

        // graph buttons
        Transform btnSocket = overallPerfPanel.FindChild("graph-btn-right-socket");        
        m_graphMonthlyBtn = btnSocket.FindChild("graph-btn-right").GetComponent<UIButton>();

        m_graphRightBtnSelected = btnSocket.FindChild("right-btn-selected").GetComponent<UISprite>();
        btnSocket = overallPerfPanel.FindChild("graph-btn-left-socket");
        m_graphWeeklyBtn = btnSocket.FindChild("graph-btn-left").GetComponent<UIButton>();
        m_graphLeftBtnSelected = btnSocket.FindChild("left-btn-selected").GetComponent<UISprite>();        
				
        // graph data
        Transform graphPanelParent = overallPerfPanel.FindChild("Graph_container").FindChild("GraphPanel");
        m_weekAxisGraph = graphPanelParent.Find("WeekLineGraph").GetComponent<WMG_Axis_Graph>();
        m_weekSeries = m_weekAxisGraph.transform.FindChild("Series").GetChild(0).GetComponent<WMG_Series>();
        m_monthAxisGraph = graphPanelParent.FindChild("MonthLineGraph").GetComponent<WMG_Axis_Graph>();
        m_monthSeries = m_monthAxisGraph.transform.FindChild("Series").GetChild(0).GetComponent<WMG_Series>();

        m_graphLblScrollView = overallPerfPanel.FindChild("scroll").GetComponent<UIScrollView>();
        Transform gridParent = m_graphLblScrollView.transform.FindChild("Grid");
        // Lays the labels out in grid order before they are read. Label i is given the name of
        // m_skillIDs[i], so the grid may hold no more children than there are configured skills.
        gridParent.GetComponent<UIGrid>().Reposition();
        m_graphNameLbls = new UILabel[gridParent.childCount];

        for (int i = 0; i < m_graphNameLbls.Length; i++)
        {
            m_graphNameLbls[i] = gridParent.GetChild(i).GetComponent<UILabel>();
            m_graphNameLbls[i].text = GetGraphName(m_skillIDs[i]);
        }

        // skill indicators
        Transform skillIndicatorsParent = overallPerfPanel.FindChild("skill-indicators");
        // Same constraint as the labels: child i is initialized with skill m_skillIDs[i].
        m_skillIndicators = new ProfileSkillIndicator[skillIndicatorsParent.childCount];

        for (int i = 0; i < skillIndicatorsParent.childCount; i++)
        {
            m_skillIndicators[i] = skillIndicatorsParent.GetChild(i).GetComponent<ProfileSkillIndicator>();
            m_skillIndicators[i].Initialize(m_skillIDs[i]);
        }
				
		// bottom buttons
        Transform footerPanel = mainPanel.FindChild("footer_widget");
		m_bottomButtonsPanel = footerPanel.FindChild("bottom_buttons_panel").GetComponent<UIWidget>();
		m_bottomButtonsGrid = m_bottomButtonsPanel.transform.FindChild("bottom_buttons_grid").GetComponent<UIGrid>();
		m_perfomanceBtn = m_bottomButtonsGrid.transform.FindChild("performance_btn").GetComponent<UIButton>();
		m_socialBtn = m_bottomButtonsGrid.transform.FindChild("social_btn").GetComponent<UIButton>();
		m_perksBtn = m_bottomButtonsGrid.transform.FindChild("perks_btn").GetComponent<UIButton>();
        // Only Performance and Perks get a lit dot; the social button has none.
        m_navigationDots.Add(Tab.Performance, m_perfomanceBtn.transform.FindChild("navigationdot_lit").GetComponent<UISprite>());
        m_navigationDots.Add(Tab.Perks, m_perksBtn.transform.FindChild("navigationdot_lit").GetComponent<UISprite>());

        //skill perfomance panel

        Transform perfPanel = contentPanel.FindChild("percentile-rank_panel"); 
        Transform perfSkillIndicatorsParent = perfPanel.FindChild("skill-indicators");
        // Performance indicators also map child i to m_skillIDs[i], so they need the same order as
        // the skill config.
        m_perfomanceIndicators = new ProfileSkillIndicator[perfSkillIndicatorsParent.childCount];

        for (int i = 0; i < m_perfomanceIndicators.Length; i++)
        {
            m_perfomanceIndicators[i] = perfSkillIndicatorsParent.GetChild(i).GetComponent<ProfileSkillIndicator>();
            m_perfomanceIndicators[i].Initialize(m_skillIDs[i]);
        }




        m_navigator = overallPerfPanel.FindChild("navigator").GetComponent<ScrollingNavigator>();
        // The navigator picks the skill from the label scroll position without snapping or sending
        // analytics.
        m_navigator.Scrolled += OnNavigatorScrolled;        

        m_petBotPanel = mainPanel.FindChild("petbot_panel").GetComponent<PetbotPanel>();
        m_petbotPanelTransform = m_petBotPanel.transform;
    }

	private void SetupPanelTransforms()
    {
        m_panelTransforms = new Dictionary<Tab, Transform>();
        m_panelTransforms.Add(Tab.Performance, m_performancePanelTransform);
        // Social has no entry here, which is how SetTab recognizes it as having no panel.
        m_panelTransforms.Add(Tab.Perks, m_petbotPanelTransform);
    }
    
    private void SetupScrollView()
    {
        // Assumes the label grid has at least one child, because the spacing is read from label 0.
        m_graphLblScrollView.onDragStarted = OnDragStarted;
        m_graphLblScrollView.onDragFinished = OnDragFinished;
        m_scrollInitialPosition = m_graphLblScrollView.transform.localPosition;
        m_scrollOffset = m_graphNameLbls[0].height;
        // For example, a label height of 40 gives a spacing of 40 and a rounding half of 20.
        m_scrollOffsetDiv2 = m_scrollOffset * 0.5f;
    }

    private void InitializePetbotPanel()
    {
        // Receives the same clamped level and XP that the header uses.
        m_petBotPanel.Initialize(PlayerLevel, PlayerXP); 
    }

    private void OnDestroy()
    {
        ZENLALIAFacebookHelper.Instance.RemoveListener(this);
        ACBFBLumHelper.Instance.RemoveListener(this);
        ZENLALIAGoogleAccountHelper.Instance.RemoveListener(this);
    }

    private void StopPerformanceIndicators()
    {
        for (int i = 0; i < m_perfomanceIndicators.Length; i++)
        {
            m_perfomanceIndicators[i].Stop();
        }
    }
		
    public void Refresh()
    {
		// Header refresh only; the graphs and indicators are rebuilt elsewhere.
		RefreshLevel();
        RefreshXP();
        RefreshName();
        RefreshVouchers();
    }
    
    private void RefreshLevel()
	{
		// Must run first, because it can replace m_levelFillWidth and shift the fill sprite before
		// the fill and indicator are computed.
		SetVIPSprites();
        m_levelLbl.text = PlayerLevel.ToString();
        float levelPerc = GetXPPercentage(PlayerLevel, PlayerXP);
        // For example, a fraction of 0.5 with a width of 288 gives a fill of 144 pixels.
        int fill = (int)(levelPerc * m_levelFillWidth);
        m_levelBarFill.width = fill;

        Vector3 pos = m_levelBarFill.transform.localPosition;
        // The indicator sits just past the fill's end. With a fill of 144 and a resolution
        // multiplier of 2, it moves 1 + 288 = 289 units right of the fill's origin.
        pos.x += 1 + fill * ResolutionHelper.GetSizeMultiplierFromXHDPI();
        m_levelIndicator.transform.localPosition = pos;
	}

    private int GetXPToNextLevel(int _level, int _xp)
    {
        IList<int> levelMilestones = ServicesByType.GetService<ZENLALIA.Content.IPlayerStatsFormulaDataStorage>().GetLevelXPMilestones();

        // Returns 0 when level + 1 is not below the milestone count; RefreshXP shows that as
        // maximum level. For example, with 10 milestones, level 9 gives 0.
        if (_level + 1 < levelMilestones.Count)
        {
            int nextLvlXP = ServicesByType.GetService<ZENLALIA.Content.IPlayerStatsFormulaDataStorage>().GetXPAtLevel(_level + 1);
            return nextLvlXP - _xp;
        }            

        return 0;
    }

    private float GetXPPercentage(int _level, int _xp)
    {
        IList<int> levelMilestones = ServicesByType.GetService<ZENLALIA.Content.IPlayerStatsFormulaDataStorage>().GetLevelXPMilestones();
        
        // Worked case: milestones [0, 100, 250, 450], level 2, XP 175. Since 3 < 4, next =
        // milestones[2] = 250 and prev = milestones[1] = 100, so total = 150, progress = 75 and
        // the fraction is 0.5. Values above 1 are clamped; near the top of the list the bar shows
        // full.
        if (_level + 1 < levelMilestones.Count)
        {
            int nextLvlXP = levelMilestones[_level];
            // The index _level - 1 needs a level of at least 1, which PlayerLevel guarantees.
            int prevLvlXP = levelMilestones[_level - 1];
            int totalXP = nextLvlXP - prevLvlXP;
            int xpTemp = _xp - prevLvlXP;
            float fillPercentage = (xpTemp / (float)totalXP);

            if (fillPercentage > 1)
            {
                fillPercentage = 1.0f;
            }

            return fillPercentage;
        }

        return 1.0f;
    }

	private void SetVIPSprites()
	{
        // Runs only for players with the "FreePass" feature. Otherwise the default frame sprites
        // and the configured fill width stay in place.
        if (ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass"))
		{
			m_levelPortrait.spriteName = "PerformancePanel/picture-frame_vip";
			m_levelPortrait.width = 132;   
			m_levelPortrait.height = 142;
			
			Vector3 pos = m_levelPortrait.transform.localPosition;
			pos.y = -2f;
			m_levelPortrait.gameObject.transform.localPosition = pos;
			
			
			m_levelSprite.spriteName = "PerformancePanel/lvl-frame_vip";
			m_levelSprite.width = 58;
			m_levelSprite.height = m_levelSprite.height;
			
			m_levelBarSprite.spriteName = "PerformancePanel/lvl-indicator_vip";
			
			Vector3 xpBarFillPos = m_levelBarFill.transform.localPosition;
			// Moves the fill start right by one unit scaled to the screen's resolution multiplier.
			xpBarFillPos.x += 1 * ResolutionHelper.GetSizeMultiplierFromXHDPI();
			m_levelBarFill.gameObject.transform.localPosition = xpBarFillPos;
			
			m_levelFillWidth = 288f;
			
			// Bar height is 51 when the resolution multiplier is above 1 and 26 otherwise.
			if (ResolutionHelper.GetSizeMultiplierFromXHDPI() > 1f)
			{
				m_levelBarSprite.height = 51;
			}
			else
			{
				m_levelBarSprite.height = 26;
			}
        }
	}

    private void RefreshXP()
    {
        // The translated template is expected to hold a {0} placeholder for the XP amount.
        // Upper-casing it before formatting leaves the placeholder intact.
        string xpText = TextManager.Translate("profile_xp_to_level").ToUpperInvariant();
        int xp = GetXPToNextLevel(PlayerLevel, PlayerXP);

        // 0 comes from GetXPToNextLevel when there is no next milestone.
        if (xp == 0)
        {
            m_xpToLevelLbl.text = TextManager.Translate("maximum_level");
        }
        else
        {
            m_xpToLevelLbl.text = string.Format(xpText, xp);
        }
    }
	
    private void RefreshName()
    {
        // Shown in upper case regardless of how the account stores it.
        m_nameLbl.text = PlayerName.ToUpperInvariant();
    }

    private void RefreshVouchers()
    {
        // Totals per feature come from the voucher service; premium and relaxed counts go to their
        // own icon labels.
        var voucherMgr = ServicesByType.GetService<AbstractVoucherMgr>();

        m_premiumVouchersLbl.text =
            voucherMgr.GetTotalVouchers(GameFeature.PremiumContent).ToString();
        m_relaxedVouchersLbl.text =
            voucherMgr.GetTotalVouchers(GameFeature.RelaxedMode).ToString();
    }

	private void LoadVars()
	{
        // The skill list order here decides the label, indicator and graph order across the whole
        // panel.
        m_skillIDs = Vars.i.GetStringArray("profile_panel_all_skills");
		m_levelFillWidth = Vars.i.GetFloat("profile_panel_level_fill_width");
		
        // week graph settings
        m_weekPointWidth = Vars.i.GetInt("minigame_stats_week_graph_point_width");
		m_weekPointHeight = Vars.i.GetInt("minigame_stats_week_graph_point_height");		
		m_weekLineXScale = Vars.i.GetFloat("minigame_stats_week_line_x_scale");

        // month graph settings
		m_monthPointWidth = Vars.i.GetInt("minigame_stats_month_graph_point_width");
		m_monthPointHeight = Vars.i.GetInt("minigame_stats_month_graph_point_height");
		m_monthLineXScale = Vars.i.GetFloat("minigame_stats_month_line_x_scale");
		
		m_gridLineSpriteName =  Vars.i.GetString("minigame_stats_graph_grid_line_sprite_name");
		m_gridLineAlpha =  Vars.i.GetFloat("minigame_stats_graph_grid_line_alpha");
	}

	private void AddButtonHandlers()
	{
        //graph
		EventDelegate ed = new EventDelegate(this, "OnGraphMonthlyButtonClick");
		m_graphMonthlyBtn.onTouchOff.Add(ed);
		ed = new EventDelegate(this, "OnGraphWeeklyButtonClick");
		m_graphWeeklyBtn.onTouchOff.Add(ed);

        // Touching the full-screen background closes the panel, the same as a close action.
        UIButton bgBtn = this.transform.FindChild("solidBlackFullScreenBG").GetComponent<UIButton>();
        ed = new EventDelegate(this, "OnCloseButtonTouched");
        bgBtn.onTouchOff.Add(ed);
		
        // All three bottom buttons share OnBottomButtonClick, and each passes its own GameObject
        // so the handler can tell them apart.
        ed = new EventDelegate(this, "OnBottomButtonClick");
        ed.parameters[0] = new EventDelegate.Parameter(m_perfomanceBtn.gameObject);
        m_perfomanceBtn.onTouchOff.Add(ed);
        ed = new EventDelegate(this, "OnBottomButtonClick");
        ed.parameters[0] = new EventDelegate.Parameter(m_socialBtn.gameObject);
        m_socialBtn.onTouchOff.Add(ed);
        ed = new EventDelegate(this, "OnBottomButtonClick");
        ed.parameters[0] = new EventDelegate.Parameter(m_perksBtn.gameObject);
        m_perksBtn.onTouchOff.Add(ed);
	}

    private void LoadGridLineAtlas()
    {
		m_gridLineAtlasPrefab = Resources.Load<GameObject>("Prefabs/Graphs/graph-atlas");
        // The instantiated atlas supplies the grid line sprites restyled in UpdateGraph for both
        // graphs.
        m_gridLineAtlas = (Instantiate(m_gridLineAtlasPrefab) as GameObject).GetComponent<UIAtlas>();
    }

	public int Width
	{		
		// Both sizes are fixed at 0.
		get { return 0; }
	}

	public int Height
	{
		get { return 0; }
	}
	

	
    private void HandleUserStateChange(UserStateChange _event)
    {
    }

    // new scroll methods
    void OnDragStarted()
        {
            // Recorded so the matching drag finish knows to snap.
            m_dragStarted = true;
        }
    void OnDragFinished()
        {
            // Clearing the flag first means a repeated finish call does not snap twice.
            if (m_dragStarted)
            {
                m_dragStarted = false;
                OnMomentumMove();
            }
        }

    void OnMomentumMove()
        {
            Vector3 scrollPos = m_scrollInitialPosition;
            int skillLabelIndex = 0;

            // At or above the starting position, the target is the nearest label. Below it, the
            // index stays 0 and the view springs back to the first skill. For example, with
            // spacing 40 and a scroll of +95, the index is 2 and the target is start + 80.
            if (m_graphLblScrollView.transform.localPosition.y >= m_scrollInitialPosition.y)
            {
                skillLabelIndex = GetLabelIndex();
                scrollPos.y += skillLabelIndex * m_scrollOffset;
            }
           
            SpringPanel.Begin(m_graphLblScrollView.gameObject, scrollPos, 0.1f);
            
            // The graph switches to the new skill right away, while the spring is still moving.
            m_currentSkill = skillLabelIndex;
            UpdateGraph();

			// Sent after the skill index changes, so it reports the newly selected skill and the
			// current week/month mode.
			ZENLALIAAnalytics.instance.GraphUpdatedByRoller(CurrentSkill,CurrentBtnName, Name);            
        }

    private int GetLabelIndex()
    {
        // Worked case: scroll 95 above start with spacing 40 gives y = 115, and (int)(115 / 40) =
        // 2. A scroll of 15 gives 35 / 40 = 0, so offsets below half a spacing stay on the first
        // label.
        float y = m_graphLblScrollView.transform.localPosition.y + m_scrollOffsetDiv2 - m_scrollInitialPosition.y;
        // A drag beyond the last label snaps back to the last skill.
        int i = Mathf.Min((int)(y / m_scrollOffset), m_skillIDs.Length - 1);

        return i;
    }

    private void OnNavigatorScrolled()
    {
        // Unlike a finished drag, this path does not snap the labels or report analytics.
        m_currentSkill = GetLabelIndex();
        UpdateGraph();               
    }

    void UpdateGraph()
    {
        // Only the visible graph type is rebuilt. The hidden one keeps its previous skill until
        // its toggle is clicked, which rebuilds it.
        if (m_currentButton == m_graphWeeklyBtn)
        {
            SetupWeekData(CurrentSkill);
			ShowWeekSeries();
        }
        else
        {
            SetupMonthData(CurrentSkill);
			ShowMonthSeries();
        }
    }

    // new scroll methods end
    public void OnCloseButtonTouched()
    {
        OnClose();
    }

    public void OnBottomButtonClick(GameObject _gameObject)
    {
        // Buttons other than perks and social fall back to Performance.
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);

        UIButton button = _gameObject.GetComponent<UIButton>();
        Tab tab = Tab.Performance;

        if (button == m_perksBtn)
        {
            tab = Tab.Perks;
        }
        else if (button == m_socialBtn)
        {
            tab = Tab.Social;
        }

        SetTab(tab);
    }
		
    public void OnGraphMonthlyButtonClick()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);

        // Clicking the selected toggle again only plays the sound. Otherwise the selected button
        // gets the "_d" sprite and the graph is rebuilt before analytics are sent.
        if (m_currentButton != m_graphMonthlyBtn)
        {
            m_currentButton = m_graphMonthlyBtn;

            m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn_d";
            m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn";

            m_graphMonthlyBtn.SetState(UIButtonColor.State.Pressed,true);
            m_graphWeeklyBtn.SetState(UIButtonColor.State.Normal,true);

            SetupMonthData(CurrentSkill);
			ShowMonthSeries();
			
			ZENLALIAAnalytics.instance.GraphUpdatedByButton(CurrentSkill, CurrentBtnName,Name);
        }
    }

    public void OnGraphWeeklyButtonClick()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);

        if (m_currentButton != m_graphWeeklyBtn)
        {
            m_currentButton = m_graphWeeklyBtn;

            m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn_d";
            m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn";

            m_graphWeeklyBtn.SetState(UIButtonColor.State.Pressed, true);
            m_graphMonthlyBtn.SetState(UIButtonColor.State.Normal, true);

            SetupWeekData(CurrentSkill);
			ShowWeekSeries();

			ZENLALIAAnalytics.instance.GraphUpdatedByButton(CurrentSkill, CurrentBtnName, Name);
        }
    }

    void SetPressedButton(UIButton _button)
    {
        // Marks only the given button as pressed and leaves the other toggle untouched.
        m_currentButton = _button;
        m_currentButton.normalSprite = "statsPanel/graph-btn";
        m_currentButton.SetState(UIButtonColor.State.Pressed, true);
    }

    void ResetButtons()
    {
        m_graphWeeklyBtn.normalSprite = "statsPanel/graph-btn";
        m_graphMonthlyBtn.normalSprite = "statsPanel/graph-btn";

        m_graphWeeklyBtn.SetState(UIButtonColor.State.Normal, true);
        m_graphMonthlyBtn.SetState(UIButtonColor.State.Normal, true);
    }

    void UpdateGraph(WMG_Axis_Graph _graph, WMG_Series _series, List<Vector2> _seriesData, 
                     string _pointSpriteName, Color _pointSpriteColor, int _pointWidth,
                     int _pointHeight, string _lineSpriteName, float _linkXScale,
                     UIAtlas _gridLineAtlas, string _gridLineSpriteName, float _gridLineAlpha)
    {
        // change sprites
        UISprite[] nodeSprites = _series.nodeParent.GetComponentsInChildren<UISprite>();

        // Node i is styled from data point i, so _seriesData needs at least as many entries as
        // there are node sprites. Points with y of 0 are hidden through alpha instead of being
        // restyled.
        for (int i = 0; i < nodeSprites.Length; i++)
        {
            UISprite node = nodeSprites[i];
            if (_seriesData[i].y != 0)
            {
                node.color = _pointSpriteColor;
                node.spriteName = _pointSpriteName;
                node.width = _pointWidth;
                node.height = _pointHeight;
            }
            else
            {
                node.alpha = 0;
            }
        }

        Transform lines = _series.linkParent.transform;
        
        for (int i = 0; i < lines.childCount; i++)
        {
            Transform line = lines.GetChild(i).transform;
            // x scale value to make fewer lines 
            Vector3 scale = line.localScale;
            // Link lines are stretched on x by the configured scale, and every line gets the
            // skill-colored sprite.
            scale.x = _linkXScale;
            line.localScale = scale;
            line.GetComponent<UISprite>().spriteName = _lineSpriteName;            
        }

        // grid lines
        UISprite[] hGridLineSprites = _graph.horizontalGridLines.GetComponentsInChildren<UISprite>();

        // Horizontal and vertical grid lines both move to the loaded grid atlas, with one sprite
        // name and alpha.
        foreach (UISprite sprite in hGridLineSprites)
        {
			sprite.atlas =_gridLineAtlas;
            sprite.spriteName = _gridLineSpriteName;
            sprite.alpha = _gridLineAlpha;
        }

        UISprite[] vGridLineSprites = _graph.verticalGridLines.GetComponentsInChildren<UISprite>();

        foreach (UISprite sprite in vGridLineSprites)
        {
			sprite.atlas =_gridLineAtlas;
            sprite.spriteName = _gridLineSpriteName;
            sprite.alpha = _gridLineAlpha;
        }
    }

    void SetupWeekData(string _categoryID)
    {		
		HistoryEntryCollection playerHistory = ServicesByType.GetService<IHistoricalDataProvider>().PlayerHistory;

		m_weekGroups = GetWeekDays();
		GraphSeriesData graphData = GetWeekData (playerHistory, _categoryID);

        m_yWeekMaxValue = graphData.GetNormalizedMax();
        m_yWeekMinValue = graphData.GetNormalizedMin();
		// The week axis uses the data as given: one tick per data point and day labels from
		// GetWeekDays.
		m_weekData = graphData.VectorData.ToList();

		m_weekAxisGraph.groups = m_weekGroups;
		m_weekAxisGraph.useGroups = false;
        m_weekAxisGraph.xAxisNumTicks = m_weekData.Count;

        // When every value is 0, the top of the y axis is fixed at 75, so the empty graph still
        // shows a range.
        if (FirstTimePlaying(m_weekData))
        {
            m_yWeekMaxValue = 75;
        }

        m_weekAxisGraph.legend.gameObject.SetActive(false);
        m_weekAxisGraph.yAxisMinValue = m_yWeekMinValue;
        m_weekAxisGraph.yAxisMaxValue = m_yWeekMaxValue;
        m_weekSeries.pointValues = m_weekData;
        // Axis bounds and point values are set before Refresh, and the sprites are restyled
        // afterwards on the nodes and lines present at that point.
        m_weekAxisGraph.Refresh();
        string skillColor = MinigameInfo.GetSkillColor(_categoryID);

        // "overall" uses yellow, giving sprite names "yellow_marker" and "yellow_line".
        if (_categoryID == "overall")
        {
            skillColor = "yellow";
        }

        string pointSpriteName = GetColorSpriteName(skillColor, "marker");
        string lineSpriteName = GetColorSpriteName(skillColor, "line");
        UpdateGraph(m_weekAxisGraph, m_weekSeries, m_weekData, pointSpriteName, Color.white,
                    m_weekPointWidth, m_weekPointHeight, lineSpriteName, m_weekLineXScale,
                    this.m_gridLineAtlas, m_gridLineSpriteName, m_gridLineAlpha); 
    }

    void SetupMonthData(string _categoryID)
    {
		HistoryEntryCollection playerHistory = ServicesByType.GetService<IHistoricalDataProvider>().PlayerHistory;
		// Four week labels plus a blank trailing group. The month x axis gets its 5 ticks from
		// this list, not from the data count as the week axis does.
		m_monthGroups = new List<string> { "W1", "W2", "W3", "W4", string.Empty };  
		GraphSeriesData graphData = GetMonthData (playerHistory, _categoryID);
        
        m_yMonthMaxValue = graphData.GetNormalizedMax();
        m_yMonthMinValue = graphData.GetNormalizedMin();
		m_monthData = graphData.VectorData.ToList();

        m_monthAxisGraph.groups = m_monthGroups;
        m_monthAxisGraph.useGroups = false;
        m_monthAxisGraph.xAxisNumTicks = m_monthGroups.Count;

        // Same all-zero rule as the week graph, with the y maximum fixed at 75.
        if (FirstTimePlaying(m_monthData))
        {
            m_yMonthMaxValue = 75;
        }

        m_monthAxisGraph.yAxisMinValue = m_yMonthMinValue;
        m_monthAxisGraph.yAxisMaxValue = m_yMonthMaxValue;
        m_monthAxisGraph.legend.gameObject.SetActive(false);
        m_monthSeries.pointColor = Color.white;
        m_monthSeries.pointValues = m_monthData;
        m_monthAxisGraph.Refresh();
        string skillColor = MinigameInfo.GetSkillColor(_categoryID);

        if (_categoryID == "overall")
        {
            skillColor = "yellow";
        }

        string pointSpriteName = GetColorSpriteName(skillColor, "marker");
        string lineSpriteName = GetColorSpriteName(skillColor, "line");
        UpdateGraph(m_monthAxisGraph, m_monthSeries, m_monthData, pointSpriteName, Color.white,
                    m_monthPointWidth, m_monthPointHeight, lineSpriteName, m_monthLineXScale,
                    this.m_gridLineAtlas, m_gridLineSpriteName, m_gridLineAlpha); 
    }

    private void ShowWeekSeries()
    {
        // Both graphs stay in the hierarchy; only their widget alpha decides which one is visible.
        m_weekAxisGraph.GetComponent<UIWidget>().alpha = 1f;
        m_monthAxisGraph.GetComponent<UIWidget>().alpha = 0f;
    }

    private void ShowMonthSeries()
    {
        m_weekAxisGraph.GetComponent<UIWidget>().alpha = 0f;
        m_monthAxisGraph.GetComponent<UIWidget>().alpha = 1f;
    }

    private string GetColorSpriteName(string _skillColor, string _postfix)
    {
        // For example, "blue" and "line" give "blue_line".
        return string.Format("{0}_{1}", _skillColor, _postfix);
    }

    GraphSeriesData GetWeekData(HistoryEntryCollection _playerHistory, string _categoryID)
    {
        // Category IDs go to the category provider and "overall" goes to the global provider, both
        // asked for the same number of previous days.
        if (!_categoryID.Equals ("overall")) {
			return m_categoryDataProvider.Get (_playerHistory, _categoryID,	m_numWeekPreviousDays);
		} else {
			return m_globalDataProvider.Get (_playerHistory, _categoryID, m_numWeekPreviousDays);
		}
    }

    List<string> GetWeekDays()
    {
		// Keeps the first three characters of each day name returned for the previous days, for
		// example "Monday" becomes "Mon".
		return (from day in DateUtils.GetPreviousDaysOfWeek (DateTime.Now, m_numWeekPreviousDays) select day.Substring (0, 3)).ToList ();
    }

	GraphSeriesData GetMonthData(HistoryEntryCollection _playerHistory, string _categoryID)
	{
		// Same provider split as GetWeekData, with the month day count.
		if (!_categoryID.Equals ("overall")) {
			return m_categoryDataProvider.Get (_playerHistory, _categoryID,	m_numMonthPreviousDays);
		} else {
			return m_globalDataProvider.Get (_playerHistory, _categoryID, m_numMonthPreviousDays);
		}
	}

    bool FirstTimePlaying(IList<Vector2> _data)
    {
        // Starts true, so an empty series also counts as first time, the same as an all-zero one.
        bool firstTime = true;

        for (int i = 0; i < _data.Count; i++)
        {
            if (_data[i].y != 0f)
            {
                firstTime = false;
                break;
            }
        }

        return firstTime;
    }

	public void notify (ValleRia.Events.Event _event)
	{
		// Events are matched by type string. EnergyUpdate and UserStateChange currently change
		// nothing on screen.
		if (_event.type == "EnergyUpdate") 
        {
		} 
        else if (_event.type == "UserStateChange") 
        {
			HandleUserStateChange(_event as UserStateChange);
		} 
        else if (_event.type == "ProfilePicEventReady") 
        {
            // Only a large picture refreshes the portrait, because the panel shows the large size.
            if ((_event as ProfilePicReady).size == PicSize.Large)
            {
                UpdateProfilePic();
            }
        }
        else if (_event.type == "AccountLoginSuccess")
        {
            // After a login the portrait is reloaded, since the account picture may have changed.
            UpdateProfilePic();
        }
	}
    #region event dispatching
    private ProfilePanelEvent CreateProfilePanelShown(ProfilePanel _panel)
    {
        return new ProfilePanelEvent(_panel, ProfilePanelEvent.Type.Shown);
    }	
    
    private ProfilePanelEvent CreateProfilePanelHidden(ProfilePanel _panel)
    {
        return new ProfilePanelEvent(_panel, ProfilePanelEvent.Type.Hidden);
    }	
    #endregion

    private string CurrentSkill
    {
        // Valid only while m_currentSkill is within m_skillIDs; GetLabelIndex caps it at the last
        // skill.
        get { return m_skillIDs[m_currentSkill]; }
    }
    private string CurrentBtnName
    {
        get{
            // Analytics label for the graph mode; anything other than the weekly button reports
            // "month".
            return m_currentButton == m_graphWeeklyBtn ? "week" : "month"; 
        }
    }		

    private string CurrentPanelName
    {
        get
        {            
            // A tab outside the three members yields null as the panel ID.
            switch (m_currentTab)
            {                
                case Tab.Performance:
                    return Name;

                case Tab.Perks:
                    return "PetbotsPanel";

                case Tab.Social:
                    return "SocialPanel";
                default:                     
                    return null;
            }
        }
    }

    private int PlayerLevel
    {
        get
        {
            var prog = ServicesByType.GetService<ZENLALIA.IProgressStatsProvider>();
            // Level 0 is shown as level 1, which also keeps GetXPPercentage from reading milestone
            // index -1.
            return prog.Level == 0 ? prog.Level + 1 : prog.Level; 
        }
    }

    private int PlayerXP
    {
        get{ return ServicesByType.GetService<ZENLALIA.IProgressStatsProvider>().XP; }
    }

    private string PlayerName
    {
        get
        {
            ValleRia.Logging.Logger.Info("ZENLALIAProfileHelper.CurrentUserInfo: " + ZENLALIAProfileHelper.CurrentUserInfo, null);
            ValleRia.Logging.Logger.Info("ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed: " + ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed, null);
            // Falls back to the guest user when neither a current nor a last-used user exists, so
            // the name lookup always has an object.
            LocalUser _currentUserInfo = ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed;
            _currentUserInfo = _currentUserInfo ?? ZENLALIAProfileHelper.Guest;       
            return _currentUserInfo.FirstNameOrFull;
        }
    }

	#region IEventDispatcher Members

	public virtual void AddListener(IEventReceiver _listener)
	{
		// All dispatcher members forward to the inner dispatcher created in AddPanelListeners, so
		// they only work after Initialize has run.
		m_eventDispatcher.AddListener(_listener);
	}

	public virtual void AddListener(IEventReceiver _listener, int _priority)
	{
		m_eventDispatcher.AddListener(_listener, _priority);
	}

	public virtual void RemoveListener(IEventReceiver _listener)
	{
		m_eventDispatcher.RemoveListener(_listener);
	}

	public virtual bool HasListener(IEventReceiver _listener)
	{
		return m_eventDispatcher.HasListener(_listener);
	}

	public virtual void DispatchEvent(ValleRia.Events.Event _event)
	{
		m_eventDispatcher.DispatchEvent(_event);
	}

	#endregion
}
