/*
 * Shows the level-up reward dialog and registers a DummyPanel named "LevelUpPanel" with
 * GenericPanelMgr while the dialog exists. Setup stores the level and title, drops rewards whose
 * names start with "Level", adds a row for each remaining reward whose feature is not yet
 * unlocked, then grows and shifts the frame by one configured row height per added row. On destroy
 * it unregisters the same DummyPanel and passes the stored level to the rate-app singleton.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;
using ValleRia.Actions;
using Brimenex.Resources;
using ValleRia.Events;
using System.Collections;

public class LevelUpRewardPanel : MonoBehaviour
{
    private UISprite m_sprocket;
    private UISprite m_panelFrame;
    private UILabel m_levelUpTitle;
    private UITable m_panelContentsGrid;
    private UILabel m_label;
    private UISprite m_header;
    private UIGrid m_buttonsContainer;
    private UIWidget m_notification;
    private UISprite m_btnOK;

    private int m_originalHeight;
    /// <summary>
    /// This counts only the rows actually created, not all rewards, and it is what
    /// ExtendAndMoveFrame uses to size the frame.
    /// </summary>
    private int m_numRewards = 0;
    private int m_level;

    private DummyPanel m_fakePanelInstance;

    private void Awake()
    {
        // The same instance is passed to HandlePanelOpened here and to HandlePanelClosed in
        // OnDestroy.
        m_fakePanelInstance = new DummyPanel("LevelUpPanel");
        SetupReferences();
        GenericPanelMgr.HandlePanelOpened(FakePanelInstance);
    }

    private void OnDestroy()
    {
        m_panelFrame.height = m_originalHeight;
        GenericPanelMgr.HandlePanelClosed(FakePanelInstance);
        ZENLALIA.ZENLALIARateApp.Instance.HandleUserLevelledUp(m_level);
    }

    private void SetupReferences()
    {
        m_panelFrame = transform.FindChild("panel-frame").GetComponent<UISprite>();
        m_sprocket = m_panelFrame.transform.FindChild("sprocket").GetComponent<UISprite>();
        m_levelUpTitle = m_panelFrame.transform.FindChild("level_up_title").GetComponent<UILabel>();
        m_panelContentsGrid = m_panelFrame.transform.FindChild("panel-contents-grid").GetComponent<UITable>();
        m_label = m_panelContentsGrid.transform.FindChild("label").GetComponent<UILabel>();
        m_header = m_panelContentsGrid.transform.FindChild("header").GetComponent<UISprite>();
        m_buttonsContainer = m_panelContentsGrid.transform.FindChild("buttons-container").GetComponent<UIGrid>();
        m_notification = m_buttonsContainer.transform.FindChild("notification").GetComponent<UIWidget>();
        m_btnOK = m_notification.transform.FindChild("btnOk").GetComponent<UISprite>();

        // The sprocket sprite is handed to the holiday manager once all references are found.
        ZENLALIA.HolidayMgr.Instance.UpdateLevelUpRewardsPanel(m_sprocket);
    }

    private IPanel FakePanelInstance
    {
        get
        {
            return m_fakePanelInstance;
        }
    }

    /// <summary>
    /// Rows must be created before ExtendAndMoveFrame, because that method reads m_numRewards,
    /// which CreateRewards fills.
    /// </summary>
    public void Setup(int _level, string _levelUpTitle, Brimenex.Resources.ResourceCollection _rewards)
    {
        m_level = _level;
        m_levelUpTitle.text = _levelUpTitle;
        IList<ResourceSnip> rewardsToShow=GetRewardsToShow(_rewards);
        CreateRewards(rewardsToShow); 
        ExtendAndMoveFrame(m_numRewards, Vars.i.GetInt("levelReward_row_height"));
    }

    private void CreateRewards(IList<ResourceSnip> _rewards)
    {
        // Each created row takes the next sibling index starting at 2, so the first reward row
        // becomes the table's third child and the second becomes the fourth.
        int siblingIndex = 2;
        foreach(ResourceSnip reward in _rewards)
        {
            // Rewards whose feature is already unlocked get no row and are not counted, so they
            // also add no frame height.
            if (!ZENLALIA.ZENLALIALumHelper.Instance.IsFeatureUnlocked(reward.Name))
            {
                CreateRewardRow(reward, reward.Count, m_panelContentsGrid.gameObject, siblingIndex++);
                m_numRewards++;
            }
        }
        // Reposition lays out the table again after the new rows have been added.
        m_panelContentsGrid.Reposition();
    }

    private GameObject CreateRewardRow(ResourceSnip _resource, int _resourceCount, GameObject _parent, int _siblingIndex)
    {
        GameObject levelUpRewardRow = NGUITools.AddChild(_parent, Resources.Load("Prefabs/Panels/LevelRewardRow") as GameObject);
        levelUpRewardRow.transform.SetSiblingIndex(_siblingIndex);
        levelUpRewardRow.GetComponent<LevelRewardRow>().Setup(_resource, _resourceCount);
        // Each row's inner grid-layout table is centred.
        levelUpRewardRow.transform.Find("grid-layout").GetComponent<UITable>().cellAlignment = UIWidget.Pivot.Center;
        return levelUpRewardRow;        
    }

    /// <summary>
    /// The added height is rows times row height times the resolution multiplier, cut to an int.
    /// The frame is moved up by half of that, divided back by the multiplier. For example, 2 rows
    /// of 100 at multiplier 1 add 200 to the height and 100 to y.
    /// </summary>
    private void ExtendAndMoveFrame(int _numRewards, int _rewardHeight)
    {
        SetInitialPanelFrameHeight();
        Vector3 framePosition = m_panelFrame.transform.localPosition;
        int extraHeight =(int)( _numRewards * _rewardHeight * ResolutionHelper.GetSizeMultiplierFromXHDPI());
        framePosition.y += (extraHeight) / (2 * ResolutionHelper.GetSizeMultiplierFromXHDPI());
        m_panelFrame.height += extraHeight;
        m_panelFrame.transform.localPosition = framePosition;  
    }

    private void SetInitialPanelFrameHeight()
    {
        // The height is assigned a base value per texture resolution before growing, so each call
        // extends from a fixed base instead of adding to an earlier extension.
        if (ResolutionHelper.currentTextureResolution == ResolutionHelper.textureResolution.XXHDPI)
        {
            m_panelFrame.height = Vars.i.GetInt("levelReward_panel_frame_initial_y_xxhdpi");
        }
        else
        {
            m_panelFrame.height = Vars.i.GetInt("levelReward_panel_frame_initial_y_xhdpi");
        }
    }

    private bool ShouldShowReward(ResourceSnip _resource)
    {
        // Any reward whose name begins with "Level" is hidden, and the match is case-sensitive.
        return !_resource.Name.StartsWith("Level");
    }
    private IList<ResourceSnip> GetRewardsToShow(ResourceCollection _rewards)
    {
        return _rewards.AllResources().Where(item => ShouldShowReward(item)).ToList();
    }
}
