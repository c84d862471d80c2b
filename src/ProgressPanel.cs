/*
 * Holds the label and progress bar of a generic progress panel; it passes messages through and
 * ignores negative progress values.
 */
using UnityEngine;

public class ProgressPanel : MonoBehaviour {

	public const string DEFAULT_NAME = "GenericProgressPanel";
	
	#region Members
	
	public UILabel m_label;
	
	public ProgressBar m_progressBar;
	#endregion
	
	#region  Methods
	public void UpdateMessage(string _msg)
	{
		m_label.text = _msg;
	}
	
	public void UpdateProgress(float _value)
	{
		if(_value >= 0)
		{
			m_progressBar.UpdateProgress(_value);
		}
	}
	#endregion
}
