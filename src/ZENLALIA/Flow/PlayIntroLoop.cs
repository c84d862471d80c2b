/*
 * Starts the clip on the sound manager's intro-loop path with the given loop time, then finishes
 * immediately.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class PlayIntroLoop : AbstractAction
	{
		AudioClip m_sound;
		float m_loopTime;
		public PlayIntroLoop(AudioClip _sound, float _loopTime)
		{
			m_sound = _sound;
			m_loopTime = _loopTime;
		}
		protected override void ExecuteNow()
		{
			SoundManager.instance.PlayIntroLoop(m_sound, m_loopTime);
			Finish();
		}
	}
}
