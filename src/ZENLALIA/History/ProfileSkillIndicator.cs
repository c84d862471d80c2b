using UnityEngine;

namespace ZENLALIA.History
{
	/// <summary>
	/// Shows one skill's index in the label under it. An animated refresh counts the label up to
	/// the new value; Stop shows the final value at once.
	/// </summary>
	public class ProfileSkillIndicator : MonoBehaviour
	{
		private const float kCountDuration = 1f;

		private UILabel m_valueLabel;
		private float m_shownValue;
		private int m_targetValue;
		private bool m_counting;

		public void Initialize(string _skillID)
		{
			m_valueLabel = GetComponentInChildren<UILabel>();
		}

		public void Refresh(int _value, bool _animate)
		{
			m_targetValue = _value;
			m_counting = _animate;
			if (!_animate)
			{
				Show(_value);
			}
		}

		public void Stop()
		{
			m_counting = false;
			Show(m_targetValue);
		}

		private void Update()
		{
			if (!m_counting)
			{
				return;
			}
			m_shownValue = Mathf.MoveTowards(m_shownValue, m_targetValue, Mathf.Max(1f, Mathf.Abs(m_targetValue)) * Time.deltaTime / kCountDuration);
			Show(m_shownValue);
			if (Mathf.Approximately(m_shownValue, m_targetValue))
			{
				m_counting = false;
			}
		}

		private void Show(float _value)
		{
			m_shownValue = _value;
			if (m_valueLabel != null)
			{
				m_valueLabel.text = Mathf.RoundToInt(_value).ToString();
			}
		}
	}
}
