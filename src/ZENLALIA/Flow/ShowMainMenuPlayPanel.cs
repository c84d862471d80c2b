using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Opens a named main menu play panel as if its play button were touched, passing the referrer.
	/// </summary>
	public class ShowMainMenuPlayPanel : AbstractAction
	{
		private string m_playPanelName;
		private string m_referrer;
		

		public ShowMainMenuPlayPanel(string _playPanelName, string _referrer)
		{
			m_playPanelName = _playPanelName;
			m_referrer = _referrer;
		}

		protected override void ExecuteNow()
		{
            // GameObject.Find gives null for a missing name; the null
            // test covers both a missing object and a missing component.
            GameObject panelObject = GameObject.Find(m_playPanelName);
            MainMenuPlayPanel panel = panelObject != null ? panelObject.GetComponent<MainMenuPlayPanel>() : null;
            // Skipped when the panel is already shown, so calling it twice does not reopen it.
            if (panel != null && !panel.Shown)
		    {
		        panel.OnPlayButtonTouched(m_referrer);
		    }
			
			Finish();
		}
	}
}
