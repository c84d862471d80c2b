/*
 * Opens the profile panel. It shows the loading gears, disables the status panel, and after a 0.1
 * s delay builds the panel through ProfilePanelFactory in OnLoaded, which finishes the action. The
 * analytics call with the referrer is made when the action starts, before the panel exists.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowProfilePanel : AbstractAction
	{
	    private ProfilePanel m_profilePanel;
        private string m_referrer;


	    public ShowProfilePanel(string _referrer = null)
	    {
	        m_referrer = _referrer;
	    }
	    
	    
		protected override void ExecuteNow()
		{
		    ActionFactory.CreateShowLoadingGears().Execute();
		    StatusPanelManager.EnablePanel(false);
		    
			new SequencialCompositeAction(
				new Delay(0.1f),
				StandardActionFactory.CreateDelegate(OnLoaded)
			).Execute();
            ZENLALIAAnalytics.instance.ShowProfilePanel(m_referrer);
		}

        private void OnLoaded()
        {
            ProfilePanelFactory panelFactory = new ProfilePanelFactory();
            m_profilePanel = panelFactory.Create();
            m_profilePanel.gameObject.SetActive(false);
            m_profilePanel.Initialize();
            m_profilePanel.gameObject.SetActive(true);

			Finish();
        }
	}
}
