/*
 * Tracks the upsell panel that is open. Closing any panel clears it, whichever panel is passed,
 * and the name properties return null when none is open.
 */
using UnityEngine;

public static class UpsellPanelMgr
{	
	static AbstractUpsellPanel m_currentPanel;
	
	public static void HandlePanelOpened(AbstractUpsellPanel _panel)
	{
		m_currentPanel = _panel;
	}
	
	public static void HandlePanelClosed(AbstractUpsellPanel _panel)
	{
		m_currentPanel = null;
	}

	public static string CurrentPanelName => m_currentPanel != null ? m_currentPanel.PanelID : null;

	public static string CurrentPanelNameFull => m_currentPanel != null ? m_currentPanel.FullPanelID : null;

	public static AbstractUpsellPanel CurrentPanel => m_currentPanel;
}
