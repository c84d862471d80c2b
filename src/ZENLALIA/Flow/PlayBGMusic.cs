/*
 * Hands the clip, rewind flag and cross-fade duration (0 unless given) to the sound manager, then
 * finishes at once without waiting for playback.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class PlayBGMusic : AbstractAction
	{
		private AudioClip m_sound;
		private bool m_rewind;
		private float m_crossFadeDur;

		public PlayBGMusic(AudioClip _sound, bool _rewind = true, float _crossFadeDur = 0)
		{
			m_sound = _sound;
			m_rewind = _rewind;
			m_crossFadeDur = _crossFadeDur;			
		}
		protected override void ExecuteNow()
		{
			SoundManager.instance.SetNewBgMusic(m_sound, m_rewind, m_crossFadeDur);
			Finish();
		}
	}
}
