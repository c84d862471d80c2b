/*
 * Reference-counts one shared status panel. Each CreatePanel call adds a reference but builds and
 * initializes the panel only when none exists, so later callers' options are ignored. Each
 * DestroyPanel call drops one reference and destroys the panel when the count reaches zero.
 */
using UnityEngine;

public static class StatusPanelManager
{
	private static StatusPanel m_statusPanel;
	private static int m_refCounter;

	public static StatusPanel StatusPanel => m_statusPanel;

	public static void CreatePanel(StatusPanelOptions _options)
	{
		if (StatusPanelManager.m_statusPanel == null)
		{
			StatusPanelFactory factory = new StatusPanelFactory();
			StatusPanelManager.m_statusPanel = factory.Create();
			StatusPanelManager.m_statusPanel.Initialize(_options);
		}

		StatusPanelManager.m_refCounter++;
	}

	public static void DestroyPanel()
	{
		// Extra DestroyPanel calls at a count of 0 do nothing.
		if (StatusPanelManager.m_refCounter > 0)
		{
			StatusPanelManager.m_refCounter--;
			if (StatusPanelManager.m_refCounter == 0 && StatusPanelManager.m_statusPanel != null)
			{
				Object.Destroy(StatusPanelManager.m_statusPanel.gameObject);
				StatusPanelManager.m_statusPanel = null;
			}
		}
	}

	public static void EnableTouch(bool _enable)
	{
		if (StatusPanelManager.m_statusPanel != null)
		{
			StatusPanelManager.m_statusPanel.EnableTouch(_enable);
		}
	}

	public static void EnablePanel(bool _enable)
	{
		if (StatusPanelManager.m_statusPanel != null)
		{
			StatusPanelManager.m_statusPanel.Enable(_enable);
		}
	}
}

public class StatusPanelOptions
{
	private bool m_results;

	public StatusPanelOptions(bool _results)
	{
		m_results = _results;
	}

	public bool Results => m_results;
}
