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
	private Vector3 m_labelHome;
	private bool m_touchEnabled;
	private bool m_pressed;
	private string m_word = string.Empty;

	public void SetValues(int _labelTravel, float _rollerStepDuration, Action<GameObject> _onTouchOff)
	{
		m_labelTravel = _labelTravel;
		m_rollerStepDuration = _rollerStepDuration;
		m_onTouchOff = _onTouchOff;
		m_label = GetComponentInChildren<UILabel>();
		if (m_label != null)
		{
			m_labelHome = m_label.transform.localPosition;
		}
	}

	/// <summary>
	/// Shows the button and rolls the new word in from above.
	/// </summary>
	public void SetNewWord(string _word)
	{
		m_word = _word;
		Restart();
		if (m_label != null)
		{
			m_label.transform.localPosition = m_labelHome + Vector3.up * m_labelTravel;
			Anims.Perform(new Anims.MoveTo(m_rollerStepDuration, m_labelHome), m_label.gameObject);
		}
	}

	/// <summary>
	/// Shows the button with its word in place, without animation.
	/// </summary>
	public void Restart()
	{
		gameObject.SetActive(true);
		m_pressed = false;
		if (m_label != null)
		{
			Anims.Cancel(m_label);
			m_label.text = m_word;
			m_label.transform.localPosition = m_labelHome;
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
