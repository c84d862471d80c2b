using System;
using UnityEngine;

/// <summary>
/// A word button of LabelIt: shows a name, rolls it in, and reports a tap to the scene.
/// </summary>
public class LabelItButton : MonoBehaviour
{
	private int m_labelTravel;
	private float m_rollerStepDuration;
	private Action<GameObject> m_onTouchOff;
	private UILabel m_label;
	private bool m_touchEnabled;
	private bool m_pressed;
	private string m_word = string.Empty;

	public void SetValues(int _labelTravel, float _rollerStepDuration, Action<GameObject> _onTouchOff)
	{
		m_labelTravel = _labelTravel;
		m_rollerStepDuration = _rollerStepDuration;
		m_onTouchOff = _onTouchOff;
		m_label = GetComponentInChildren<UILabel>();
	}

	public void SetNewWord(string _word)
	{
		m_word = _word;
	}

	/// <summary>
	/// Rolls the new word in from above and shows the button.
	/// </summary>
	public void Restart()
	{
		gameObject.SetActive(true);
		m_pressed = false;
		if (m_label != null)
		{
			m_label.text = m_word;
			Vector3 end = m_label.transform.localPosition;
			m_label.transform.localPosition = new Vector3(end.x, end.y + m_labelTravel, end.z);
			Anims.Perform(new Anims.MoveTo(m_rollerStepDuration, end), m_label.gameObject);
		}
	}

	public void Disable()
	{
		DisableTouch();
		UnPress();
		gameObject.SetActive(false);
	}

	public void EnableTouch()
	{
		m_touchEnabled = true;
	}

	public void DisableTouch()
	{
		m_touchEnabled = false;
	}

	public void UnPress()
	{
		m_pressed = false;
	}

	void OnPress(bool _isPressed)
	{
		if (m_touchEnabled)
		{
			m_pressed = _isPressed;
		}
	}

	void OnClick()
	{
		if (m_touchEnabled && m_onTouchOff != null)
		{
			m_onTouchOff(gameObject);
		}
	}
}
