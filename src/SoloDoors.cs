/*
 * Moves three sprites between the open positions they held when the object was built and closed
 * positions where both doors sit at y 0. A positive duration animates the move and plays a sound;
 * otherwise the sprites jump there silently.
 */
using UnityEngine;

namespace ZENLALIA.Utils
{
	/// <summary>
	/// The two hatch doors (and the upper teeth) that hide the Solo board between levels.
	/// </summary>
	public class SoloDoors
	{
		private UISprite m_doorDown;
		private UISprite m_doorUp;
		private UISprite m_teethUp;
		private AudioClip m_closeSound;
		private AudioClip m_openSound;
		private Vector3 m_doorDownOpen;
		private Vector3 m_doorUpOpen;
		private Vector3 m_teethUpOpen;

		public SoloDoors(GameScene _scene, UISprite _doorDown, UISprite _doorUp, UISprite _teethUp, AudioClip _closeSound, AudioClip _openSound)
		{
			m_doorDown = _doorDown;
			m_doorUp = _doorUp;
			m_teethUp = _teethUp;
			m_closeSound = _closeSound;
			m_openSound = _openSound;
			// The doors stand open where the scene placed them; closed, they meet in the middle.
			m_doorDownOpen = m_doorDown.transform.localPosition;
			m_doorUpOpen = m_doorUp.transform.localPosition;
			m_teethUpOpen = m_teethUp.transform.localPosition;
		}

		public void Close(float _duration)
		{
			Move(m_doorDown, new Vector3(m_doorDownOpen.x, 0f, m_doorDownOpen.z), _duration);
			Move(m_doorUp, new Vector3(m_doorUpOpen.x, 0f, m_doorUpOpen.z), _duration);
			// The teeth move down by the upper door's open y, keeping their offset from it: with
			// the door at 200 and the teeth at 250, they close to 0 and 50.
			Move(m_teethUp, new Vector3(m_teethUpOpen.x, m_teethUpOpen.y - m_doorUpOpen.y, m_teethUpOpen.z), _duration);
			if (_duration > 0f)
			{
				SoundManager.instance.PlaySoundOnce(m_closeSound);
			}
		}

		public void Open(float _duration)
		{
			Move(m_doorDown, m_doorDownOpen, _duration);
			Move(m_doorUp, m_doorUpOpen, _duration);
			Move(m_teethUp, m_teethUpOpen, _duration);
			if (_duration > 0f)
			{
				SoundManager.instance.PlaySoundOnce(m_openSound);
			}
		}

		private void Move(UISprite _sprite, Vector3 _position, float _duration)
		{
			// Cancelling any running move first lets Close and Open interrupt each other without
			// two animations on one sprite.
			Anims.Cancel(_sprite.gameObject);
			if (_duration <= 0f)
			{
				_sprite.transform.localPosition = _position;
				return;
			}
			Anims.Perform(new Anims.MoveTo(_duration, _position), _sprite.gameObject);
		}
	}
}
