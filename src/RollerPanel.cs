/*
 * Builds a row of RollerDigit columns inside a socket and highlight frame and spreads a numeric
 * value across them. Initialize looks up the child objects, instantiates NumDigits digit prefabs
 * chosen by Size, sizes the frame sprites from the first digit and shifts the container to fit.
 * Setting Value splits the number through NumberCruncher and feeds one entry to each digit,
 * blanking digits the list does not reach.
 */
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Games;

public class RollerPanel : MonoBehaviour, INumericDisplay {
	public enum RollerPanelSize : int {
		/// <summary>
		/// Each value is used in the prefab name, e.g. Medium loads Prefabs/Rollers/digit_74.
		/// </summary>
		Small = 54,
		Medium = 74,
		Large = 92,
	}
	
	private UIPanel m_rollerPanel;
	private UISprite m_rollerSocket;
	private UISprite m_socketHighlight;
	private GameObject m_digitsContainer;
	private RollerDigit[] m_rollerDigits;
	private NumberCruncher m_numberCruncher = new NumberCruncher();

	private double m_currentValue;

	public RollerPanelSize Size;
	public int NumDigits;

	public void Initialize() {
		SetupReferences();
		Create();
	}

	private void SetupReferences() {
		m_rollerPanel = GetComponent<UIPanel>();
		m_digitsContainer = m_rollerPanel.transform.FindChild("digits-container").gameObject;
		m_rollerSocket = m_rollerPanel.transform.FindChild("roller-socket").GetComponent<UISprite>();
		m_socketHighlight = m_rollerPanel.transform.FindChild("socket-highlight").GetComponent<UISprite>();
	}

	public double Value {
		get { return m_currentValue; }
		set {
			m_currentValue = value;
			Roll();
		}
	}

	private void Roll() {
		List<double> displayValues = m_numberCruncher.Crunch(m_currentValue);

		for (int i = 0; i < displayValues.Count; i++) {
			// Entries beyond the number of digits are dropped.
			if (m_rollerDigits.Length >= i+1) {
				m_rollerDigits[i].Value = displayValues[i];
			}
		}

		// Digits from the highest index down to the list's count get empty middle text, unless
		// they show a sign.
		for (int i = m_rollerDigits.Length - 1; i >= displayValues.Count; i--) {
			m_rollerDigits[i].SetText(string.Empty);
		}
	}

	public void SetDigit(int _digit, string _text) {
		if (_digit <= NumDigits)
		{
			RollerDigit digit = m_digitsContainer.transform.GetChild(_digit).GetComponent<RollerDigit>();
			digit.SetText(_text);
		}
	}

	private void Create() {
		CreateRoller(NumDigits, Size, 1.5f, 1.5f, 1.5f);
	}

	private RollerDigit CreateDigit(RollerPanelSize _size, float _xOffset, GameObject _parent) {
		string prefabId = string.Format("digit_{0}",(int)_size);
		GameObject digitGameObject = NGUITools.AddChild(_parent, (GameObject)Resources.Load("Prefabs/Rollers/" + prefabId));

		RollerDigit digit = digitGameObject.GetComponent<RollerDigit>();
		digit.Initialize();

		Vector3 position = digitGameObject.transform.localPosition;
		position.x -= _xOffset;
		digitGameObject.transform.localPosition = position;

		return digit;
	}

	private void CreateRoller(int numOfDigits, RollerPanelSize _size, float spacing, float rollerSocketPadding, float socketHighlightPadding) {
		m_rollerDigits = CreateDigits(Size, NumDigits, spacing, m_digitsContainer);
		SetSizes(spacing, rollerSocketPadding, socketHighlightPadding);

		MoveDigitsContainer(spacing, rollerSocketPadding, socketHighlightPadding, m_rollerDigits[0].Width);
	}

	private RollerDigit[] CreateDigits(RollerPanelSize _size, int _numOfDigits, float _spacing, GameObject _digitsContainer) {
		List<RollerDigit> result = new List<RollerDigit>();

		RollerDigit firstDigit = CreateDigit(_size, 0, _digitsContainer);
		result.Add(firstDigit);

		float width = firstDigit.Width;

		for (int i = 1; i < _numOfDigits; i++) {
			// Each further digit is offset left by one width plus spacing, so digit 0 is
			// rightmost; with width 40 and spacing 1.5, digit 2 sits 83 units left of it.
			RollerDigit digit = CreateDigit(_size, (width + _spacing) * i , _digitsContainer);
			result.Add(digit);
		}

		return result.ToArray();
	}

	private void SetSizes(float _spacing, float _rollerSocketPadding, float _socketHighlightPadding) {		
		// With three digits 40 wide and spacing 1.5: 120 + 3 = 123, the socket sprite gets 123 + 3
		// = 126 and the highlight 126 + 3 = 129; heights add 3 and then 3 more to the digit
		// height.
		float rollerSocketWidth = (m_rollerDigits.Length * m_rollerDigits[0].Width)
								   + ((m_rollerDigits.Length - 1) * _spacing);

		float socketHighlightWidth = rollerSocketWidth + 2 * _rollerSocketPadding;
		float rollerSocketHeight = m_rollerDigits[0].Height + (2 * _rollerSocketPadding);

		float totalWidth = socketHighlightWidth + (2 * _socketHighlightPadding);
		float totalHeight = rollerSocketHeight + (2 * _socketHighlightPadding);

		m_rollerSocket.width = (int)socketHighlightWidth;
		m_rollerSocket.height = (int)rollerSocketHeight;

		m_socketHighlight.width = (int)totalWidth;
		m_socketHighlight.height = (int)totalHeight;

	}

	private void MoveDigitsContainer(float _spacing, float _rollerSocketPadding, float _socketHighlightPadding, float _digitWidth) {
		float totalSocketWidth = m_socketHighlight.width;

		// Uses the highlight width already set by SetSizes, so it must run after that; in the
		// example above 64.5 - 20 - 1.5 - 1.5 - 0.75 = 40.75, putting digit centres from 40.75 to
		// -42.25, roughly centred.
		float xOffset = totalSocketWidth * 0.5f - _digitWidth * 0.5f - _socketHighlightPadding - _rollerSocketPadding - _spacing * 0.5f;
		
		Vector3 digitsContainerPosition = m_digitsContainer.transform.localPosition;
		digitsContainerPosition.x += xOffset;
		
		m_digitsContainer.transform.localPosition = digitsContainerPosition;
	}
}
