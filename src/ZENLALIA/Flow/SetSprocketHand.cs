using System;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Action to set a sprocket hand
	/// </summary>
	public class SetSprocketHand : AbstractAction
	{
		private string m_sprocketHandName;
		private string m_sprocketHandPanelName;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.SetSprocketHand"/> class.
		/// </summary>
		/// <param name="_handName">Name of the hand sprite.</param>
		public SetSprocketHand(string _handName, string _handPanelName)
		{
			m_sprocketHandName = _handName;
			m_sprocketHandPanelName = _handPanelName;
		}
		
		protected override void ExecuteNow ()
		{
			GameObject handPanel = GameObject.Find(m_sprocketHandPanelName);

			if (handPanel != null)
			{
				// search for a UI child object whose name matches the sprocket hand we want to show
				UISprite[] handSprites = handPanel.GetComponentsInChildren<UISprite>();
				// Exactly the sprite whose name matches is shown; every other hand sprite under
				// the panel is hidden.
				for (int startChild = 0; startChild < handSprites.Length; startChild++)
				{
					GameObject m_activeHand = handSprites[startChild].gameObject;
					if (m_activeHand.name.Equals(m_sprocketHandName))
					{
						handSprites[startChild].alpha = 1f;
					}
					else
					{
						handSprites[startChild].alpha = 0f;
					}
				}
			}

			Finish();
		}
	}
}
