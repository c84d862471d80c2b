/*
 * Passes intro, loop and outro clips with a loop time to the sound manager in one call, then
 * finishes immediately; playing the three clips in order is left to the sound manager.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class PlayIntroLoopOutro : AbstractAction
	{
		AudioClip m_introSound;
		AudioClip m_loopSound;
		AudioClip m_endSound;
		float m_loopTime;

		public PlayIntroLoopOutro(AudioClip _introAudioClip, AudioClip _loopAudioClip, AudioClip _outroAudioClip, float _loopTime)
		{
			m_introSound = _introAudioClip;
			m_loopSound = _loopAudioClip;
			m_endSound = _outroAudioClip;
			m_loopTime = _loopTime;
		}
		protected override void ExecuteNow()
		{
			SoundManager.instance.PlayIntroLoopOutro(m_introSound, m_loopSound, m_endSound, m_loopTime);
			Finish();
		}
	}
}
