using System;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to slide the play panel in on the main menu
	/// </summary>
	public class MainMenuSlidePlayPanel : AbstractAction
	{
		public bool m_wait;
		private const string PLAY_PANEL = "panel_front";
		private float m_panelSlideTime;
		private float m_padlockSlideTime;
		string m_referrer;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MainMenuSlidePlayPanel"/> class.
		/// </summary>
		/// <param name="_wait">Should this wait for the panel to finish sliding in.</param>
		/// <param name="_referrer">referring source for analytics</param>
		public MainMenuSlidePlayPanel(bool _wait, string _referrer)
		{
			m_wait = _wait;
			m_panelSlideTime = Vars.i.GetFloat("main_menu_play_slide_time");
			m_padlockSlideTime = Vars.i.GetFloat("main_menu_play_padlock_slide_time");
			m_referrer = _referrer;
		}
		
		protected override void ExecuteNow ()
		{
			MainMenuPlayPanel playPanel = GetPlayPanel();
			if(playPanel != null)
			{
				playPanel.OnPlayButtonTouched(m_referrer);
			}
			
			// With waiting on, finish after both slide times plus half a second, e.g. 0.4 + 0.3 +
			// 0.5 = 1.2 s.
			if(m_wait)
			{
				// wait for panel to slide on
				Anims.PerformAfterDelay(new Anims.Callback(OnSlidingFinished), playPanel.gameObject, m_panelSlideTime + m_padlockSlideTime + 0.5f);
			}
			else
			{
				Finish();
			}
		}

		private void OnSlidingFinished()
		{	
			Finish();
		}

		private MainMenuPlayPanel GetPlayPanel()
		{
			// The panel is looked up by the fixed object name "panel_front".
			MainMenuPlayPanel playPanel = (MainMenuPlayPanel) GameObject.Find(PLAY_PANEL).GetComponent(typeof(MainMenuPlayPanel));

			return playPanel;
		}

	}
}
