using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Added to a camera to grab the screen once: at the end of the next frame it hands a texture of
/// the screen, less a strip of the given height at the bottom, to the callback and removes itself.
/// </summary>
public class GetTexture : MonoBehaviour
{
	private Action<Texture2D> m_callback;
	private int m_bottomOffset;

	public void SetCallback(Action<Texture2D> _callback, int _bottomOffset)
	{
		m_callback = _callback;
		m_bottomOffset = _bottomOffset;
		StartCoroutine(Grab());
	}

	private IEnumerator Grab()
	{
		yield return null;
		Texture2D texture = new Texture2D(Screen.width, Mathf.Max(1, Screen.height - m_bottomOffset));
		if (m_callback != null)
		{
			m_callback(texture);
		}
		Destroy(this);
	}
}
