using System;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Makes sprocket pop in with bubble and say something
	/// </summary>
	public class SprocketSay : AbstractAction 
	{		
		private string m_message;
		private string m_bubblePanelName;
		private TimeSpan m_duration;
		private float m_popDuration;
		private GameObject m_bubblePanel;
		private string m_soundName;
		
		/// <summary>
		/// A duration of zero keeps the bubble up until another action hides it.
		/// </summary>
		public const float BUBBLE_DURATION_INFINITE = 0;
		private IAction m_onTimePassedAction;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.SprocketSay"/> class.
		/// </summary>
		/// <param name="_message">Message to show.</param>
		/// <param name="_bubblePanelName">Name of a bubble panel to show.</param>
		/// <param name="_dur">How long the message bubble will be on screen.</param>
		/// <param name="_popDurSec">How long the message bubble will take to pop in.</param>
		/// <param name="_soundName">Sound name to be played after the sprocket finishes popup animation</param>
		public SprocketSay(string _message, string _bubblePanelName, TimeSpan _dur, float _popDurSec = BUBBLE_DURATION_INFINITE, string _soundName = null)
		{
			m_message = _message;
			m_bubblePanelName = _bubblePanelName;
			m_duration = _dur;
			m_popDuration = _popDurSec;
			m_soundName = _soundName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Flow.SprocketSay"/> class.
		/// </summary>
		/// <param name="_message">Message to show.</param>
		/// <param name="_bubblePanelName">Name of a bubble panel to show.</param>
		/// <param name="_durSec">How long the message bubble will be on screen in seconds.</param>
		/// <param name="_popDurSec">How long the message bubble will take to pop in in seconds.</param>
		/// <param name="_soundName">Sound name to be played after the sprocket finishes popup animation</param>
		public SprocketSay(string _message, string _bubblePanelName, float _durSec = BUBBLE_DURATION_INFINITE, float _popDurSec = 0, string _soundName = null) : 
			this(_message, _bubblePanelName, System.TimeSpan.FromSeconds(_durSec), _popDurSec, _soundName)
		{
		}
		
		/// <summary>
		/// Without a matching bubble panel nothing is shown and the action finishes immediately.
		/// </summary>
		protected override void ExecuteNow ()
		{
			m_bubblePanel = GameObject.Find(m_bubblePanelName);
			
			if(null != m_bubblePanel)
			{
				ShowBubble();
			}
			else
			{
				Finish();
			}
		}

		/// <summary>
		/// While the bubble timer is running, fast forward is passed on so the wait collapses too.
		/// </summary>
		protected override void ApplyFastForwardSpeed(bool _recursive)
		{
			if(State == ActionState.Executing && m_onTimePassedAction != null)
			{
				m_onTimePassedAction.FastForward(true);
			}
		}

		#region UTILITY FUNCTIONS
		
		/// <summary>
		/// Shows the message bubble
		/// </summary>
		private void ShowBubble()
		{			
			// configure bubble and label
			ResetBubble(m_bubblePanel);
			UILabel label = (UILabel) m_bubblePanel.GetComponentInChildren(typeof(UILabel));
			label.text = m_message;
			// Resizing needs the new text in place so printedSize reflects it.
			ResizeBubblePanel(label);
			
			if (GetPopDuration() == 0)
			{
				ShowNow();
			}
			else
			{
				Pop();
			}
		}
		
		private void Pop()
		{
			Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(GetPopDuration(), 1), Interpolation.type.QuadIn), m_bubblePanel.gameObject);
			// The callback waits the configured pop time even though the scale tween may be
			// shortened by speed.
			Anims.PerformAfterDelay(new Anims.Callback(OnShown), m_bubblePanel.gameObject, m_popDuration);
		}
		
		private void ShowNow()
		{
			m_bubblePanel.transform.localScale = Vector3.one;
			OnShown();
		}
		
		/// <summary>
		/// Runs once the bubble is fully scaled in, whether popped or shown at once.
		/// </summary>
		private void OnShown()
		{
			// only play a sound if a sound's been passed in
			if(!String.IsNullOrEmpty(m_soundName))
			{
				ActionFactory.CreatePlaySound(m_soundName, true).Execute();
			}
			
			// if the duration is zero then it means we want the bubble to remain on screen until
			// another action hides it.
			if(m_duration == TimeSpan.Zero)
			{
				Finish();
			}
			else
			{
				// custom implementation of an action that executes after a delay		
				m_onTimePassedAction = new SequencialCompositeAction(
					new Delay(GetDuration()),
					StandardActionFactory.CreateDelegate(OnTimePassed)
				);

				m_onTimePassedAction.Execute();
			}
		}

		/// <summary>
		/// Hides the bubble by scaling it to zero rather than deactivating it.
		/// </summary>
		private void OnTimePassed()
		{
			if(null != m_bubblePanel)
			{
				m_bubblePanel.transform.localScale = Vector3.zero;
			}
			Finish();
		}
		
		/// <summary>
		/// Resets the bubble panel to correct positions.
		/// </summary>
		private void ResetBubblePanel(UISprite _panel)
		{	
			Vector3 newLocalPosition = _panel.transform.localPosition;
			
			string xVarName = String.Format("bubble_{0}_pos_x", _panel.name);
			string yVarName = String.Format("bubble_{0}_pos_y", _panel.name);
			
			if (Vars.i.HasKey(xVarName))
			{
				newLocalPosition.x = Vars.i.GetFloat(xVarName);
			}
			if (Vars.i.HasKey(yVarName))
			{
				newLocalPosition.y = Vars.i.GetFloat(yVarName);
			}

			_panel.transform.localPosition = newLocalPosition;
			// Width zero lets the later resize set the width from the new text.
			_panel.width = 0;
		}
		
		/// <summary>
		/// Resets the bubble label.
		/// </summary>
		private void ResetBubbleLabel(UILabel _Label)
		{
			_Label.text = string.Empty;
		}
		
		/// <summary>
		/// Resets the bubble.
		/// </summary>
		private void ResetBubble(GameObject _bubble)
		{
			UISprite _bubbleSprite = _bubble.GetComponent<UISprite>();
			UILabel _bubbleLabel = _bubble.transform.FindChild("text").GetComponent<UILabel>();
			ResetBubblePanel(_bubbleSprite);
			ResetBubbleLabel(_bubbleLabel);
		}
		
		/// <summary>
		/// Resizes the bubble panel to fit text.
		/// </summary>
		private void ResizeBubblePanel(UILabel _label)
		{
			float padding_top = Vars.i.GetFloat("sprocket_bubble_padding_top");
			float padding_left_right = Vars.i.GetFloat("sprocket_bubble_padding_left_right");
			float minWidth = Vars.i.GetFloat("sprocket_bubble_min_width");
			float tail_width = Vars.i.GetFloat("sprocket_bubble_tail_width");
			float label_offset_top = Vars.i.GetFloat("sprocket_bubble_label_offset_top");

			// Scale by 2 if on HD resolution
			if(ResolutionHelper.IsHdVersion())
			{
				padding_top *= 2;
				padding_left_right *= 2;
				minWidth *= 2;
				tail_width *= 2;
			}

			Vector3 dims = _label.printedSize;
			Vector3 labelPos = _label.transform.localPosition;
			
			// get panel dimensions			
			UISprite spriteBubble = m_bubblePanel.GetComponent<UISprite>();
			// E.g. text 200 wide, tail 20, padding 15 gives 200 + 20 + 30 = 250, unless the
			// minimum is larger.
			float desiredPanelWidth = dims.x + tail_width + (padding_left_right * 2);
			if(desiredPanelWidth < (minWidth))
			{
				desiredPanelWidth = minWidth;
			}
			float desiredPanelHeight = _label.height + 2 * padding_top;
			
			// reposition text so it's on top of bubble w/ appropriate padding
			_label.transform.localPosition = new Vector3(tail_width + padding_left_right, -label_offset_top);
			
			// resize bubble
			int oldBubbleHeight = spriteBubble.height;
			spriteBubble.height = (int)desiredPanelHeight;
			spriteBubble.width = (int)desiredPanelWidth;

			// move bubble position to compensate for difference in height change
			float heightDifference = spriteBubble.height - oldBubbleHeight;
			Vector3 bubblePosition = spriteBubble.transform.localPosition;
			bubblePosition.y += heightDifference;
			spriteBubble.transform.localPosition = bubblePosition;
		}
		
		/// <summary>
		/// Gets the default duration of the action based on the current state of execution.
		/// </summary>
		/// <returns>Duration.</returns>
		private TimeSpan GetDuration()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return m_duration;
			}
			
			return TimeSpan.Zero;
		}

		private float GetPopDuration()
		{
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return m_popDuration;
			}
			
			return 0;
		}
		#endregion
		
		public override string ToString ()
		{
			return string.Format("[SprocketSay: State= " + State + ", msg=" + m_message + ", dur=" + m_duration + "]");
		}
	}
}
