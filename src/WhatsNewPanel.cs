/*
 * Shows a what's-new popup for a version. The message is split into lines, each line fills a
 * WhatsNewPanelItem in the contents table, and the frame, shadow and button are then stretched by
 * how much the items outgrew one default item. Initialize performs these steps in a fixed order,
 * so Setup records the starting sizes before Resize reads them. Tapping the button or the
 * background closes the panel and runs the closed action.
 */
using System;
using ZENLALIA.Flow;
using UnityEngine;
using ValleRia.Actions;

public class WhatsNewPanel: AbstractPanel {
    #region members
    private UISprite m_panelFrame;
    private UISprite m_paneShadow;
    private UIButton m_solidBGButton;
    private UILabel m_titleLbl;
    private UITable m_contentsTable;
    private UIButton m_btn;
    private UILabel m_btnLbl;
    private WhatsNewPanelItem[] m_contentItems;

    private const float m_xxhdpiOffset = 90;

    private string m_version;
    private string m_msg;
    private IAction m_onPanelClosed;
    private int m_initialItemHeight;
    private int m_initialFrameHeight;
    private int m_initialFrameShadowHeight;
    private Vector3 m_initialBtnPosition;
    private int m_diff;
    #endregion
    
    #region Public

    public void Initialize(string _version, string _msg, IAction _onPanelClosed) {
        m_version = _version;
        m_msg = _msg;
        m_onPanelClosed = _onPanelClosed;
        SetupReferences();
        Setup();
        SetupHandlers();
        InitPanel();
        ShowContent();

    }
    #endregion

    #region Overrides

    protected override void InitializeCustom() {}
    protected override void DisableCustom() {}
    protected override void OnCloseCustom() {
        if(m_onPanelClosed != null)
            m_onPanelClosed.Execute();
    }
    protected override void EnableCustom() {}
    protected override PanelActions DefaultActionPack { get { return new PanelActions(); } }
    private void SetupReferences() {
        m_panelFrame = transform.FindChild("panel-frame").GetComponent<UISprite>();
        m_solidBGButton = transform.FindChild("solidBlackFullScreenBG").GetComponent<UIButton>();
        m_paneShadow = m_panelFrame.transform.FindChild("panel_shadow").GetComponent<UISprite>();
        m_titleLbl = m_panelFrame.transform.FindChild("title_lbl").GetComponent<UILabel>();
        m_contentsTable = m_panelFrame.transform.FindChild("panel-contents-grid").GetComponent<UITable>();
        m_btn = m_panelFrame.transform.FindChild("btn").GetComponent<UIButton>();
        m_btnLbl = m_btn.transform.FindChild("label").GetComponent<UILabel>();
    }

    private void Setup() {
        m_initialFrameHeight = m_panelFrame.height;
        m_initialFrameShadowHeight = m_paneShadow.height;
        m_initialBtnPosition = m_btn.transform.localPosition;
        // The table already has a first child, and the height of that child's third child sprite
        // is the baseline height of one item.
        m_initialItemHeight = m_contentsTable.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().height;
    }

    private void SetupHandlers() {
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClose"));
        m_btn.onTouchOff.Add(new EventDelegate(this, "OnClose"));
    }

    #endregion

    #region Private
    private void ShowContent() {
        // The translated title is upper-cased first, and its {0} placeholder then takes the
        // version string.
        m_titleLbl.text = String.Format(TextManager.Translate("whats_new_panel_title").ToUpper(), m_version);
        CreateContent(GetContentItems(m_msg));
        Resize();
        Reposition();
    }

    private string[] GetContentItems(string _msg) {
        // Empty entries are removed, so blank lines in the message do not produce empty items.
        return _msg.Split(new string[]{ Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }
    
    private void CreateContent(string[] _contentItems) {
        // The table already holds one child, so Length - 1 more items are added, leaving one item
        // per line.
        for(int i = 0; i < _contentItems.Length - 1; i++){
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Panels/whatsnew_item");
            WhatsNewPanel item = NGUITools.AddChild(m_contentsTable.gameObject, prefab).GetComponent<WhatsNewPanel>();
        }
        m_contentItems = m_contentsTable.GetComponentsInChildren<WhatsNewPanelItem>();

        for(int i = 0; i < m_contentItems.Length; i++){
            m_contentItems[i].Initialize(_contentItems[i]);
        }
    }
    private void Resize() {
        // m_diff starts at minus one item height, so it measures growth beyond a single default
        // item. For example, with a baseline of 40 and items of 40, 60 and 40, it comes to 100.
        m_diff = -m_initialItemHeight;
        for(int i = 0; i < m_contentItems.Length; i++) {
            m_diff += m_contentItems[i].CurrentHeight;
        }
        // The growth is scaled from XHDPI units, added to the frame and shadow, and subtracted
        // from the button's y, which moves the button down.
        int scaledDiff = (int)(m_diff * ResolutionHelper.GetSizeMultiplierFromXHDPI());
        m_panelFrame.height += scaledDiff;
        m_paneShadow.height += scaledDiff;

        Vector3 localPosition = m_btn.transform.localPosition;
        localPosition.y -= scaledDiff;
        m_btn.transform.localPosition = localPosition;

        if (ResolutionHelper.IsHdVersion()){
            // On HD the frame height is recomputed from the button position plus 90. For example,
            // a button at y -400 gives a height of 490.
            int height = -(int)(m_btn.transform.localPosition.y - m_xxhdpiOffset);
            m_panelFrame.height = height;
        }
    }
    private void Reposition() {
        Vector3 localPosition = transform.localPosition;
        // The panel moves up by half of the unscaled m_diff.
        localPosition.y += m_diff*0.5f;
        transform.localPosition = localPosition;
    }
    #endregion
    #region IPanel Members
    public override string PanelID {
        get { return "WhatsNewPanel"; }
    }
    #endregion
}
