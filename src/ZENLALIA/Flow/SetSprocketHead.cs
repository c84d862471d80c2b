using System;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to set a sprocket head
	/// </summary>
	public class SetSprocketHead : AbstractAction
	{
		private string m_sprocketHeadName;
		private string m_sprocketHeadPanelName;

		private string kBeard = "-beard";
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.SetSprocketHead"/> class.
		/// </summary>
		/// <param name="_headName">Name of the head to set.</param>
		public SetSprocketHead(string _headName, string _headPanelName)
		{
			m_sprocketHeadName = _headName;
			m_sprocketHeadPanelName = _headPanelName;
		}
		
		/// <summary>
		/// Missing head panel is not an error; the action just finishes.
		/// </summary>
		protected override void ExecuteNow ()
		{
			GameObject headPanel = GameObject.Find(m_sprocketHeadPanelName);

			if (headPanel != null)
			{
				// search for a UI child object whose name matches the sprocket head we want to show
				UISprite[] heads = headPanel.GetComponentsInChildren<UISprite>();
				// The named head and its "-beard" variant are both shown, e.g. "happy" and
				// "happy-beard"; all others are hidden.
				for (int startChild = 0; startChild < heads.Length; startChild++)
				{
					GameObject m_activeHead = heads[startChild].gameObject;
					if (m_activeHead.name.Equals(m_sprocketHeadName) || m_activeHead.name.Equals(m_sprocketHeadName + kBeard))
					{
						heads[startChild].alpha = 1f;
					}
					else
					{
						heads[startChild].alpha = 0f;
					}
				}
			}

			Finish();
		}
	}
}
