/*
 * Opens the sign-in panel under the current scene parent with success and failure actions, logs
 * the referrer to analytics and finishes without waiting for sign-in.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class ShowSignInPanel : AbstractAction
	{
		public const string PANEL_ID = "SignInPanel";
		private const string PANELS_PATH = "Prefabs/Panels/UpsellPromo/";		
		
		private string m_referrer;
		private IAction m_onSuccess;
		private IAction m_onFailure;

		public ShowSignInPanel(string _referrer, IAction _onSuccess, IAction _onFailure)
		{
			m_referrer = _referrer;
			m_onSuccess = _onSuccess;
			m_onFailure = _onFailure;
		}

		protected override void ExecuteNow()
		{
			CreatePanel();
			ZENLALIAAnalytics.instance.ShowSignInPanel(m_referrer);
			Finish();
		}
		
		private void CreatePanel()
		{
			GameObject panelPrefab = Resources.Load<GameObject>(PANELS_PATH + PANEL_ID);
			SignInPanel panel = NGUITools.AddChild(SceneUtils.CurrentSceneParent, panelPrefab).GetComponent<SignInPanel>();
			// The instance is named with the public PANEL_ID constant, so it can be found by that
			// name.
			panel.name = PANEL_ID;
			panel.Initialize(m_onSuccess, m_onFailure);
		}
	}
}
