/*
 * Configures the relaxed-mode upsell panel from one of three focus values and passes the purchase
 * callback, together with fixed shop and purchase settings, to the base Setup. The focus chooses
 * the title and description lemmas and, on refresh, whether a video trial is offered or a free
 * trial replaces purchase; the Purchase focus leaves the base options unchanged.
 */
using UnityEngine;

using ValleRia.Actions;
using ZENLALIA.Flow;
using ZENLALIA;

public class RelaxedUpsellPanel : AbstractUpsellPanel 
{
	public enum UpsellFocus
	{
		Trial			= 0,
		PurchaseWithVideoTrial		= 1,
		Purchase	= 2,
	}

	private UpsellFocus m_upsellFocus;
	private string m_minigame;

	private IAction m_onFreeTrial;
	private IAction m_onVideoComplete;

    public void Init(UpsellFocus _upsellFocus, string _minigame, IAction _onPurchaseComplete, IAction _onVideoComplete = null, IAction _onFreeTrial = null)
	{
		m_upsellFocus = _upsellFocus;
		m_minigame = _minigame;
		m_onVideoComplete = _onVideoComplete;
		m_onFreeTrial = _onFreeTrial;

		Setup("RelaxedUpsellPanel", ShopPanel.Type.RelaxedUpsell, Type.Relaxed, "RelaxedMode", _onPurchaseComplete, PurchaseType.Unlock, DescrFormat.Single);
    }

	protected override void RefreshCustom()
	{
		if(m_upsellFocus == UpsellFocus.PurchaseWithVideoTrial)
		{
			EnableVideoTrial("VideoRelaxedModeReward", "RelaxedModeReward", m_onVideoComplete);
		}
		else if( m_upsellFocus == UpsellFocus.Trial )
		{
			EnableFreeTrial(m_onFreeTrial);
			DisablePurchase();
		}
	}

	protected override string GetTitleLemma()
	{
		if(m_upsellFocus == UpsellFocus.Trial)
		{
			return "relaxed_upsell_panel_trial_title";
		}
		else
		{
			return "relaxed_upsell_panel_main_title";
		}
	}
	protected override string GetSingleDescriptionLemma()
	{
		if(m_upsellFocus == UpsellFocus.Trial)
		{
			return "relaxed_upsell_panel_trial_desc";
		}
		else if(m_upsellFocus == UpsellFocus.PurchaseWithVideoTrial)
		{
			return "relaxed_upsell_panel_main_desc";
		}
		else
		{
			return "relaxed_upsell_panel_main_desc_no_video";
		}
	}

	public override IAction GetOpenAction()
	{
        // Rebuilds an open action from the stored focus and minigame, with the inherited
        // completion callbacks.
        return ShopActionFactory.CreateShowRelaxedUpsellPanel(m_upsellFocus, m_minigame, OnPurchaseComplete, OnVideoComplete, null, null, null);
	}

	public override string FullPanelID
	{
		get
		{
			// When a minigame is set the ID gains a suffix, for example PanelID_x for minigame x;
			// otherwise it is PanelID alone.
			if(m_minigame != null)
			{
				return PanelID + "_" + m_minigame;
			}
			else
			{
				return PanelID;
			}

		}
	}
}
