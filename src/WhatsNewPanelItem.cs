/*
 * Puts one what's-new line into its label and grows the background by however much the label's
 * height changed once the text was set, so wrapped text gets a taller background. WhatsNewPanel
 * reads the resulting background height through CurrentHeight.
 */
using UnityEngine;

public class WhatsNewPanelItem: MonoBehaviour{
    #region members
    private UILabel m_contentLbl;
    private UISprite m_dot;
    private UISprite m_bg;

    private int m_initialContentLblHeight;
    private int m_initialBGHeight;
    private int m_heightDiff;
    #endregion

    #region Public
    public void Initialize(string _msg) {
        SetupReferences();
        Setup();
        SetContentText(_msg);
        Resize();
    }
    #endregion

    #region Private
    private void SetupReferences() {
        m_contentLbl = transform.FindChild("content_lbl").GetComponent<UILabel>();
        m_dot = transform.FindChild("dot").GetComponent<UISprite>();
        m_bg = transform.FindChild("bg").GetComponent<UISprite>();
    }
    private void Setup() {
        m_initialContentLblHeight = m_contentLbl.height;
        m_initialBGHeight = m_bg.height;
    }
    private void SetContentText(string _msg) {
        m_contentLbl.text = _msg;
    }
    private void Resize() {
        // This is negative when the text needs less room than the prefab label, and the background
        // then shrinks.
        m_heightDiff = m_contentLbl.height - m_initialContentLblHeight;
        m_bg.height += m_heightDiff;
    }
    #endregion

    #region Properties
    public int HeightDiff {
        get { return m_heightDiff; }
    }
    public int CurrentHeight {
        get { return m_bg.height; }
    }
    #endregion

}
