/*
 * Gives every UI panel the same lifecycle. InitPanel loads a per-panel action pack, runs its
 * OnInit actions and the subclass init, registers the panel and the back button, then runs OnReady
 * and may open a starting section. Close, OnClose, the back button and OnDestroy all end in
 * DoClose, which does its work at most once because of m_closing. DoClose disables the panel, runs
 * the subclass close hook and the pack's closing and closed actions, and destroys the object.
 * DummyPanel is a subclass with empty hooks that only carries a supplied PanelID.
 */
using System;
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Application;
using ValleRia.Logging;
using ValleRia.Events;
using ValleRia.Games;
using ValleRia.Core;
using UnityEngine;

public abstract class AbstractPanel : MonoBehaviour, IPanel {
    protected bool m_hideLoadingGears = true;

    public void SetHideLoadingGears(bool _hideLoadingGears) {
        m_hideLoadingGears = _hideLoadingGears;
    }

    private PanelActions m_panelActions = new ShopPanelActions();
    /// <summary>
    /// DoClose sets this after Disable has run. A second DoClose then returns false, so nothing is
    /// torn down or reported twice; OnDestroy after DoClose's own Destroy is one such call.
    /// </summary>
    private bool m_closing;

    private ITouchFilter m_touchFilter = new TouchFilter(false);

    protected void InitPanel() {
        // The service is asked by PanelID, with the subclass's DefaultActionPack as fallback. The
        // steps below run in a fixed order: OnInit actions and InitializeCustom run before the
        // panel is registered, and OnReady runs only after the back handler is in place.
        m_panelActions = ServicesByType.GetService<IActionPackPullService>().GetActionPack<PanelActions>(PanelID, DefaultActionPack);

        if (m_panelActions == null)
            m_panelActions = new ShopPanelActions();

        ExecuteOnInit();
        Enable();
        HardKeyInput.instance.AddBackHandler(OnHardwareBtnPressed);

        ExecuteOnReady();
    }

    protected abstract void InitializeCustom();

    protected T GetPanelActions<T>() where T : PanelActions {
        return (T)m_panelActions;
    }

    void Enable() {
        GenericPanelMgr.HandlePanelOpened(this);

        EnableCustom();
        // This replaces the filter built at field init with a 250 ms one. TouchesEnabled reports
        // this filter, and OnClose checks it before closing.
        m_touchFilter = new TouchFilter(TimeSpan.FromMilliseconds(250)); //Avoiding second touch.
    }

    void Disable() {
        if (m_closing)
            return;

        HardKeyInput.instance.RemoveBackHandler(OnHardwareBtnPressed);
        GenericPanelMgr.HandlePanelClosed(this);

        m_touchFilter.Destroy();

        DisableCustom();
    }

    protected abstract void DisableCustom();

    public void Close(string _referrer = "auto") {
        if (DoClose())
            ZENLALIAAnalytics.instance.ClosePanel(PanelID, _referrer);
    }

    public void OnClose() { //Wrapper called when clikcing cross using NGUI
        if (TouchesEnabled)
            if (DoClose())
                ZENLALIAAnalytics.instance.ClosePanel(PanelID);//No referrer for close
    }

    protected abstract void OnCloseCustom();

    void OnDestroy() {
        // Unity calls this on any destruction, including the one DoClose requests. In that case
        // m_closing is already set and the call returns false; any other destruction runs the full
        // close sequence here.
        DoClose();
    }

    protected virtual void OnHardwareBtnPressed() {
        Close("back_button");
    }

    #region touch Looting system
    //Touch Blocking.
    protected bool TouchesEnabled {
        get {
            return m_touchFilter.AreTouchesAllowed;
        }
    }
    #endregion

    protected virtual bool CanClose() {
        return true;
    }

    bool DoClose() {
        if (!CanClose()) return false;
        if (m_closing) return false;

        if (m_hideLoadingGears)
            ActionFactory.CreateHideLoadingGears().Execute();

        // Disable runs first, while m_closing is still false, because its own guard would
        // otherwise skip unregistering the back handler, the manager entry and the touch filter.
        // The flag then blocks re-entry before the hooks run. Unity defers Destroy until after the
        // current update loop, so the OnClosed actions still run while the object exists.
        Disable();
        m_closing = true;
        OnCloseCustom();
        ExecuteOnClosing();
        Destroy(gameObject);
        ExecuteOnClosed();

        return true;
    }

    virtual protected void ExecuteOnReadyCustom() { }

    virtual protected void ExecuteOnClosingCustom() { }

    virtual protected void ExecuteOnClosedCustom() { }

    virtual protected void OpenSection(string _sectionID) { }

    void ExecuteOnInit() {
        if (m_panelActions.OnInit != null) m_panelActions.OnInit.Execute();
        InitializeCustom();
    }

    void ExecuteOnReady() {
        if (m_panelActions.OnReady != null) m_panelActions.OnReady.Execute();
        ExecuteOnReadyCustom();
        if (!string.IsNullOrEmpty(m_panelActions.InitialSection)) OpenSection(m_panelActions.InitialSection);
    }

    void ExecuteOnClosing() {
        if (m_panelActions.OnClosing != null) m_panelActions.OnClosing.Execute();
        ExecuteOnClosingCustom();
    }

    void ExecuteOnClosed() {
        if (m_panelActions.OnClosed != null) m_panelActions.OnClosed.Execute();
        ExecuteOnClosedCustom();
    }

    protected abstract void EnableCustom();

    protected abstract PanelActions DefaultActionPack { get; }

    public abstract String PanelID { get; }

    //Center the table after the elements have been added
    public static void RepositionTableElements(UITable _table, Vector3 _initialPos)
    {
        // Only x is replaced, and y and z are kept. The table is shifted left by half its
        // horizontal padding per child. Example: padding.x 10 with 4 children gives 4*10/2 = 20,
        // so x becomes -20 whatever _initialPos.x was. One child gives -10 (the full padding), and
        // zero children give 0.
        Vector3 pos = new Vector3(_initialPos.x, _initialPos.y, _initialPos.z);
        float textGridOffset = _table.padding.x;
        int childrenCount = _table.GetChildList().Count;

        float xPaddingSum = 0f;
        if (childrenCount == 1)
            xPaddingSum = textGridOffset;
        else if(childrenCount > 1)
            xPaddingSum = (childrenCount * textGridOffset) / 2f;

        pos.x = -xPaddingSum;

        _table.transform.localPosition = pos;
    }
}

public class DummyPanel : AbstractPanel {
    string m_panelID;

    public DummyPanel(string _panelID) {
        m_panelID = _panelID;
    }

    #region implemented abstract members of AbstractPanel

    protected override void InitializeCustom() {
        //not used 
    }

    protected override void DisableCustom() {
        //not used
    }

    protected override void OnCloseCustom() {
        //not used
    }


    protected override void EnableCustom() {
        //not used
    }

    protected override PanelActions DefaultActionPack {
        get {
            return new PanelActions();
        }
    }

    public override string PanelID {
        get {
            return m_panelID;
        }
    }

    #endregion

}
