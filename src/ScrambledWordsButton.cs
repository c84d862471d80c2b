/*
 * Fades its picture in on ShowNewItem and dims it to the fade-in value while pressed. On a release
 * that follows an accepted press, it restores full alpha and calls the touch-off callback. Close
 * and CloseNow shut it, so presses are ignored until the next ShowNewItem.
 */
using System;
using UnityEngine;
using ZENLALIA;

/// <summary>
/// An answer window of ScrambledWords: shows an item picture, fades in while pressed, reports a
/// release to the scene and plays the answer animation.
/// </summary>
public class ScrambledWordsButton : MonoBehaviour
{
	private Size2D m_size;
	private Action<ScrambledWordsButton> m_onTouchOff;
	private Func<bool> m_canPress;
	private float m_fadeInValue;
	private float m_fadeDuration;
	private UITexture m_texture;
	private bool m_pressed;

	public bool isClosed = true;

	public void SetValues(GameScene _scene, Size2D _size, Action<ScrambledWordsButton> _onTouchOff, Func<bool> _canPress, float _fadeInValue, float _fadeDuration)
	{
		m_size = _size;
		m_onTouchOff = _onTouchOff;
		m_canPress = _canPress;
		m_fadeInValue = _fadeInValue;
		m_fadeDuration = _fadeDuration;
		m_texture = GetComponentInChildren<UITexture>();
	}

	public bool CurrentlyPressed
	{
		get { return m_pressed; }
	}

	public void ShowNewItem(Texture2D _texture, Item _item, Rect _frame, float _scale, bool _silhouette, bool _randomRotation, float _rotation, float _secondsOpen, int _silhouetteChance)
	{
		isClosed = false;
		m_pressed = false;
		m_texture.mainTexture = _texture;
		// Width is the smaller of the frame and the button size. Height keeps the item's
		// width-to-height ratio, so width 100 with ratioWtH 2 gives 50; when the ratio is not
		// positive, height equals the width.
		float width = Mathf.Min(_frame.width, m_size.width);
		float height = _item.ratioWtH > 0f ? width / _item.ratioWtH : width;
		m_texture.width = Mathf.RoundToInt(width * _scale);
		m_texture.height = Mathf.RoundToInt(height * _scale);
		float rotation = _randomRotation ? _rotation + UnityEngine.Random.Range(-15f, 15f) : _rotation;
		m_texture.transform.localEulerAngles = new Vector3(0f, 0f, rotation);
		m_texture.color = _silhouette ? Color.black : Color.white;
		m_texture.alpha = 0f;
		Anims.Perform(new Anims.FadeTo(m_fadeDuration, 1f), m_texture);
	}

	/// <summary>
	/// Fades the window shut.
	/// </summary>
	public void Close()
	{
		isClosed = true;
		m_pressed = false;
		Anims.Perform(new Anims.FadeTo(m_fadeDuration, 0f), m_texture);
	}

	public void CloseNow()
	{
		isClosed = true;
		m_pressed = false;
		// Cancelling first stops a running fade from raising the alpha again after it is set to
		// zero.
		Anims.Cancel(m_texture);
		m_texture.alpha = 0f;
	}

	public void AnimateOnUntouch(float _duration, bool _correct)
	{
		m_pressed = false;
		// The tint stays until ShowNewItem sets the colour again.
		m_texture.color = _correct ? Color.green : Color.red;
		Anims.Perform(new Anims.ScaleTo(_duration, 1.1f), m_texture);
	}

	public void ClearTexture()
	{
		m_texture.mainTexture = null;
	}

	void OnPress(bool _isPressed)
	{
		if (isClosed)
		{
			return;
		}
		if (_isPressed)
		{
			// A refused press leaves m_pressed false, so its release is not reported either.
			if (m_canPress != null && !m_canPress())
			{
				return;
			}
			m_pressed = true;
			m_texture.alpha = m_fadeInValue;
		}
		else if (m_pressed)
		{
			m_pressed = false;
			m_texture.alpha = 1f;
			if (m_onTouchOff != null)
			{
				m_onTouchOff(this);
			}
		}
	}
}
