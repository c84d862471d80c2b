/*
 * Three actions manage a progress panel that is created from a prefab and afterwards reached only
 * by its GameObject name. Show creates the panel under the current scene, names it and sets its
 * message. Update and Hide find it again with GameObject.Find, so all three need the same name,
 * and it should be unique in the scene. When the scene or the panel is missing, each action logs
 * an error and still finishes, so a sequence does not stall.
 */
using UnityEngine;
using Brimenex.Resources;
using ValleRia.Actions;
using ValleRia;
using ZENLALIA.Scenes;
using Brimenex.Core;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Holds the name, message and progress shared by the three actions. Show and Hide always store
	/// -1 as progress; Update treats a null message or a negative progress as nothing to change.
	/// </summary>
	public abstract class AbstractProgressPanelAction : AbstractAction
	{

		private string m_panelName;
		private string m_message;
		private float m_progress;

		public AbstractProgressPanelAction(string _name, string _message, float _progress)
		{
			m_panelName = _name;
			m_message = _message;
			m_progress = _progress;
		}

		public string PanelName { get { return m_panelName; } }
		public string Message { get { return m_message; } }
		public float Progress { get { return m_progress; } }
	}

	public class ShowProgressPanel : AbstractProgressPanelAction
	{
		public ShowProgressPanel(string _panelName, string _message) : base(_panelName, _message, -1) {}

		protected override void ExecuteNow()
		{	
			// A current scene that is not a MonoBehaviour also comes out null here and takes the
			// error path.
			MonoBehaviour currentScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
            if (currentScene == null)
            {
                ValleRia.Logging.Logger.Error("Scene object cannot be found, so we cannot show the progress panel", null);
                Finish();
                return;
            }

            GameObject progressPanelPrefab = Resources.Load<GameObject>("Prefabs/Panels/ProgressPanel");
            GameObject progressPanelObj = NGUITools.AddChild(currentScene.gameObject, progressPanelPrefab);
            progressPanelObj.name = PanelName;

            progressPanelObj.GetComponent<ProgressPanel>().UpdateMessage(Message);

            HolidayMgr.Instance.UpdateProgressPanelSprocket(progressPanelObj.transform);
            Finish();
		}
	}

	public class HideProgressPanel : AbstractProgressPanelAction
	{
		public HideProgressPanel(string _panelName) : base(_panelName, null, -1) {}

		protected override void ExecuteNow()
		{
			GameObject go = GameObject.Find(PanelName);
			if (go == null)
			{
                ValleRia.Logging.Logger.Error("Progress panel '"+PanelName+"' was not found in the scene.", null);
			}
			else
			{
				UnityEngine.Object.Destroy(go);
			}
			Finish();
		}
	}

	public class UpdateProgressPanel : AbstractProgressPanelAction
	{
		public UpdateProgressPanel(string _panelName, string _message) : this(_panelName, _message, -1) {}
		public UpdateProgressPanel(string _panelName, float _progress) : this(_panelName, null, _progress) {}
		public UpdateProgressPanel(string _panelName, string _message, float _progress) : base(_panelName, _message, _progress) {}

		protected override void ExecuteNow()
		{
			GameObject go = GameObject.Find(PanelName);
			if (go == null)
			{
                ValleRia.Logging.Logger.Error("Progress panel '"+PanelName+"' was not found in the scene. Cannot update.", null);
				Finish();
				return;
			}

			ProgressPanel panel = go.GetComponent<ProgressPanel>();
			if (Message != null)
			{
				panel.UpdateMessage(Message);
			}
			// A negative progress, such as the -1 from the message-only constructor, skips the
			// progress update, while 0.5 would be passed to the panel.
			if (Progress >= 0)
			{
				panel.UpdateProgress(Progress);
			}
			Finish();
		}
	}
}
