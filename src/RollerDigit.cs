/*
 * Shows one rolling digit column: three labels under the gradient hold the next, current and
 * previous digit, and setting Value picks them from the whole part and slides the labels by the
 * fractional part of a digit height. Initialize must run first to capture the labels and their
 * starting positions.
 */
using UnityEngine;
using ValleRia.Games;

public class RollerDigit : MonoBehaviour, INumericDisplay {
	private UILabel[] m_digitLabels;
	private UISprite m_digitBG;
	private Vector3[] m_originalPositions;

	private double m_currentValue;

	public int Width { get { return m_digitBG.width; } } 
	public int Height { get { return m_digitBG.height; } }

	public void Initialize() {
		SetupReferences();
	}

	private void SetupReferences() {
		m_digitBG = transform.FindChild("digit-bg").GetComponent<UISprite>();
		
		Transform gradient = transform.FindChild("digit-gradient");
		m_digitLabels = new UILabel[gradient.childCount];
		
		for (int i = 0; i < m_digitLabels.Length; i++) {
			m_digitLabels[i] = gradient.GetChild(i).GetComponent<UILabel>();
		}

		m_originalPositions = new Vector3[m_digitLabels.Length];
		for (int i = 0; i < m_digitLabels.Length; i++) {
			m_originalPositions[i] = m_digitLabels[i].transform.localPosition;
		}
	}

	public double Value {
		get { return m_currentValue; }
		set {
			m_currentValue = value;
			Roll();
		}
	}

	private void Roll() {
		// For 3.25 the labels read 4, 3 and 2 and shift down by 0.25 of the background height, so
		// fractional values show the roll between digits.
		int middleDigit = (int)m_currentValue;
		double decimals = m_currentValue - middleDigit;

		SetDigits(middleDigit);

		float yOffset = (float)(decimals * Height);
		for (int i = 0; i < m_digitLabels.Length; i++) {
			TranslateDigit(m_digitLabels[i], -yOffset, m_originalPositions[i]);			
		}
	}

	public void SetText(string _text) {
		// Text goes to the middle label only when that label does not already show a minus or plus
		// sign.
		if (!m_digitLabels[1].text.Equals("-") && !m_digitLabels[1].text.Equals("+"))
		{
			m_digitLabels[1].text = _text;
		}
	}

	private void SetDigits(int _middleDigit) {
		int bottomDigit = (_middleDigit + 1) % 10;
		// Neighbours wrap around: a middle 9 gets 0 as its next digit, and a middle 0 gets 9 as
		// its previous one.
		int topDigit = (_middleDigit - 1) < 0 ? 9 : _middleDigit - 1;

		m_digitLabels[0].text = RenderValue(bottomDigit);
		m_digitLabels[1].text = RenderValue(_middleDigit);
		m_digitLabels[2].text = RenderValue(topDigit);
	}

	private string RenderValue(int _value) {
		if (_value < 10)
			return _value.ToString();
		else
			return ((char)_value).ToString();
	}

	private void TranslateDigit(UILabel _label, float _yOffset, Vector3 _originalPosition) {
		Vector3 position = _label.transform.localPosition;
		position.y = _originalPosition.y + _yOffset;
		_label.transform.localPosition = position;
	}
}
