/*
 * Shows a reward with a translated title, description and icon, plays wooden open and close
 * sounds, and closes itself when its single button is touched. Initialize stores the resource ID
 * and count before InitPanel, and the button handler is attached in InitializeCustom.
 */
using UnityEngine;

using ZENLALIA.Flow;

public class RewardPanel : AbstractPanel {

    const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
    const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";

	public UIButton m_btn;
	public UILabel m_title;
	public UILabel m_descr;
	public UISprite m_icon;
	
	private string m_resourceID;
	private int m_count;

	public void Initialize( string _resourceID, int _count )
	{
		m_resourceID = _resourceID;
		m_count = _count;
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
        InitPanel();
    }

	protected override void InitializeCustom()
	{
		UpdateControls();
		SetupHandlers();
	}

	private void UpdateControls()
	{
		m_title.text = TextManager.Translate("spin_reward_title").ToUpperInvariant();
		// Example: resource ID gold with count 50 reads translation spin_reward_gold with 50 in
		// place of its {0}, and the icon becomes prize-gold.
		m_descr.text = string.Format(TextManager.Translate("spin_reward_" + m_resourceID), m_count);
		m_icon.spriteName = "prize-" + m_resourceID;
		// MakePixelPerfect resizes the icon to the native size of its new sprite.
		m_icon.MakePixelPerfect();
 		m_btn.GetComponentInChildren<UILabel>().text = TextManager.Translate("btnGreat").ToUpperInvariant();
	}

	private void SetupHandlers()
	{
		m_btn.onTouchOff.Add ( new EventDelegate (this, "OnButtonPressed"));
	}

	protected override void DisableCustom()
	{

	}

	protected override void OnCloseCustom()
	{

	}

	protected override void EnableCustom()
	{

	}

	protected override PanelActions DefaultActionPack
	{
		get 
		{ 
			return new PanelActions();
		}
	}

	public override string PanelID
	{
		get
		{
			return "GenericRewardPanel";
		}
	}

	private void OnButtonPressed()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		Close("auto");
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
    }
}
