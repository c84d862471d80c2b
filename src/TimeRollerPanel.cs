/*
 * Shows a time span as four roller digits: seconds fill digits 0 and 1, and minutes fill digits 3
 * and 2. Initialize must run first, because it finds the digits under "digits-container" and
 * initializes each one.
 */
using UnityEngine;

public class TimeRollerPanel : MonoBehaviour 
{
	private int m_currentSeconds;
	private int m_currentMinutes;

	private UIPanel m_rollerPanel;
	private GameObject m_digitsContainer;
	private RollerDigit[] m_rollerDigits;

	public void Initialize()
	{
		SetupReferences ();
		for (int i = 0; i < m_rollerDigits.Length; i++) 
		{
			m_rollerDigits[i].Initialize();
		}
	}
	
	private void SetupReferences()
	{
		m_rollerPanel = GetComponent<UIPanel>();
		m_digitsContainer = m_rollerPanel.transform.FindChild("digits-container").gameObject;
		// The digit order comes from the hierarchy order that GetComponentsInChildren returns, and
		// ShowTime expects at least four entries.
		m_rollerDigits = m_digitsContainer.GetComponentsInChildren<RollerDigit>();
	}


	/// <summary>
	/// Only the Minutes and Seconds components are used, so hours and fractions are dropped.
	/// </summary>
	public void ShowTime(System.TimeSpan _time)
	{
		RollSeconds (_time.Seconds);
		RollMinutes (_time.Minutes);
	}

	private void RollSeconds(int _seconds)
	{
		int _seconds_first = _seconds/10;
		int _seconds_second = _seconds%10;
		m_rollerDigits [0].Value = _seconds_first;
		m_rollerDigits [1].Value = _seconds_second;
	}

	private void RollMinutes(int _minutes)
	{
		// Minutes go in reverse slot order. For 7:42, digits[3]=0 and digits[2]=7, while seconds
		// set digits[0]=4 and digits[1]=2.
		int _minutes_first = _minutes/10;
		int _minutes_second = _minutes%10;
		m_rollerDigits [3].Value = _minutes_first;
		m_rollerDigits [2].Value = _minutes_second;
	}
}
