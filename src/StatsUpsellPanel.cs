/*
 * Sets up the stats upsell, which is bought by unlock rather than IAP, and remembers the minigame
 * it was opened for so that the panel's full ID can tell minigames apart.
 */
using ValleRia.Actions;
using UnityEngine;
using ZENLALIA.Flow;
using Brimenex.Core;
using ZENLALIA;

public class StatsUpsellPanel : AbstractUpsellPanel {

	private string m_minigame;
	public void Init(string _minigame, IAction _onPurchaseComplete) {
		m_minigame = _minigame;
		
		// Call inherited initialization
		Setup("StatsUpsellPanel",
			  	ShopPanel.Type.StatsUpsell,
				AbstractUpsellPanel.Type.Stats,
				"Stats",
				_onPurchaseComplete,
				AbstractUpsellPanel.PurchaseType.Unlock,
				AbstractUpsellPanel.DescrFormat.Single);
	}
	
	protected override string GetTitleLemma() {
		return "stats_upsell_panel_title";
	}

	protected override string GetSingleDescriptionLemma()
	{
		return "stats_upsell_panel_desc";
	}

	public override IAction GetOpenAction()
	{
		return ShopActionFactory.CreateShowStatsUpsellPanel(OnPurchaseComplete, null, null, null);
	}

	/// <summary>
	/// For example, with minigame "puzzle" this gives PanelID followed by "_puzzle". With null it
	/// gives PanelID alone, and an empty string still adds a trailing underscore.
	/// </summary>
	public override string FullPanelID {
		get {
			if(m_minigame != null) {
				return PanelID + "_" + m_minigame;
			}
			return PanelID;
		}
	}

}
