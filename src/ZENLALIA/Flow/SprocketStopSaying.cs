using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Hides the message bubble
	/// </summary>
	public class SprocketStopSaying : AbstractAction 
	{
		private string m_bubblePanelName;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.SprocketStopSaying"/> class.
		/// </summary>
		/// <param name="_bubblePanelName">Bubble panel name to hide.</param>
		public SprocketStopSaying(string _bubblePanelName)
		{
			m_bubblePanelName = _bubblePanelName;
		}
		
		/// <summary>
		/// Scale zero hides the bubble without destroying it, so SprocketSay can reuse it.
		/// </summary>
		protected override void ExecuteNow()
		{
			GameObject bubblePanel = GameObject.Find(m_bubblePanelName);
			
			if(null != bubblePanel)
			{
				bubblePanel.transform.localScale = Vector3.zero;
				// Turning the bubble panel off and on ensures that it is ready to be used again ie all animators are reset.
				bubblePanel.SetActive(false);
                bubblePanel.SetActive(true);
			}
			Finish();
		}
	}
}
