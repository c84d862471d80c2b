using UnityEngine;

namespace ZENLALIA.Utils
{
	/// <summary>
	/// A result bulb of the Solo screen that fades its sprite on and off.
	/// </summary>
	public class SoloLight
	{
		private UISprite m_sprite;

		public SoloLight(UISprite _sprite)
		{
			m_sprite = _sprite;
			m_sprite.alpha = 0f;
		}

		public void TurnOn(float _duration)
		{
			Fade(_duration, 1f);
		}

		public void TurnOff(float _duration)
		{
			Fade(_duration, 0f);
		}

		private void Fade(float _duration, float _alpha)
		{
			Anims.Cancel(m_sprite);
			if (_duration <= 0f)
			{
				m_sprite.alpha = _alpha;
				return;
			}
			Anims.Perform(new Anims.FadeTo(_duration, _alpha), m_sprite);
		}
	}
}
