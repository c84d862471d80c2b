using System;
using UnityEngine;

namespace ZENLALIA.Utils
{
	/// <summary>
	/// A window of SpeedMatch: opens on an item picture, reports a tap to the scene while open, and
	/// plays the hit and result animations.
	/// </summary>
	public class SpeedMatchButton : MonoBehaviour
	{
		public float itemZoomOutDur = 0.2f;

		private Size2D m_size;
		private Action<SpeedMatchButton> m_onTouchOff;
		private UITexture m_texture;
		private bool m_open;
		private bool m_touchEnabled;

		public void SetValues(GameScene _scene, Size2D _size, Action<SpeedMatchButton> _onTouchOff)
		{
			m_size = _size;
			m_onTouchOff = _onTouchOff;
			m_texture = GetComponentInChildren<UITexture>();
		}

		/// <summary>
		/// Opens the window on an item, fitted in the frame, turned like the target frame and, by
		/// chance, shown as a silhouette.
		/// </summary>
		public void ShowNewItem(Texture2D _texture, Item _item, Rect _frame, float _scale, bool _silhouette, bool _allowInvert, float _rotation, float _secondsOpen, int _silhouetteChance)
		{
			m_open = true;
			m_touchEnabled = true;
			m_texture.mainTexture = _texture;
			float width = Mathf.Min(_frame.width, m_size.width);
			float height = _item.ratioWtH > 0f ? width / _item.ratioWtH : width;
			m_texture.width = Mathf.RoundToInt(width * _scale);
			m_texture.height = Mathf.RoundToInt(height * _scale);
			bool invert = _allowInvert && UnityEngine.Random.Range(0, 2) == 1;
			m_texture.transform.localEulerAngles = new Vector3(0f, 0f, invert ? _rotation + 180f : _rotation);
			bool asSilhouette = _silhouette || UnityEngine.Random.Range(0, 100) < _silhouetteChance;
			m_texture.color = asSilhouette ? Color.black : Color.white;
			m_texture.alpha = 1f;
		}

		public void Close()
		{
			m_open = false;
			m_touchEnabled = false;
			m_texture.alpha = 0f;
		}

		public bool IsTouchEnabled()
		{
			return m_open && m_touchEnabled;
		}

		/// <summary>
		/// Fades the item out at the end of a level.
		/// </summary>
		public void AnimateOnResult(float _duration)
		{
			m_touchEnabled = false;
			Anims.Perform(new Anims.FadeTo(_duration, 0f), m_texture);
		}

		/// <summary>
		/// A hit item grows for _duration then shrinks away; a wrong one turns red first.
		/// </summary>
		public void AnimateOnUntouch(float _duration, bool _correct)
		{
			m_touchEnabled = false;
			if (!_correct)
			{
				m_texture.color = Color.red;
			}
			Anims.Perform(m_texture,
				new Anims.ScaleTo(_duration, 1.2f),
				new Anims.ScaleTo(itemZoomOutDur, 0f));
		}

		public void ClearTexture()
		{
			m_texture.mainTexture = null;
		}

		void OnClick()
		{
			if (IsTouchEnabled() && m_onTouchOff != null)
			{
				m_onTouchOff(this);
			}
		}
	}
}
