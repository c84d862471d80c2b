using UnityEngine;

/// <summary>
/// A fill bar that moves its sprite's fill toward the last progress given, over the duration and
/// easing set by Initialize (at once when never initialized).
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public UISprite loadingProgress;

	private float m_duration;
	private Interpolation.type m_interpolation = Interpolation.type.Linear;
	private float m_from;
	private float m_target;
	private float m_current;
	private float m_elapsed;

	public void Initialize(float _duration, Interpolation.type _interpolation)
	{
		m_duration = _duration;
		m_interpolation = _interpolation;
		m_from = 0f;
		m_target = 0f;
		m_current = 0f;
		m_elapsed = 0f;
		Show();
	}

	public void UpdateProgress(float _progress)
	{
		_progress = Mathf.Clamp01(_progress);
		if (_progress == m_target)
		{
			return;
		}
		m_from = m_current;
		m_target = _progress;
		m_elapsed = 0f;
		if (m_duration <= 0f)
		{
			m_current = m_target;
			Show();
		}
	}

	public float GetProgress()
	{
		return m_current;
	}

	void Update()
	{
		if (m_current == m_target)
		{
			return;
		}
		m_elapsed += Time.deltaTime;
		if (m_elapsed >= m_duration)
		{
			m_current = m_target;
		}
		else
		{
			m_current = Interpolation.Interpolate(m_from, m_target, m_duration, m_elapsed, m_interpolation);
		}
		Show();
	}

	private void Show()
	{
		if (loadingProgress != null)
		{
			loadingProgress.fillAmount = m_current;
		}
	}
}
