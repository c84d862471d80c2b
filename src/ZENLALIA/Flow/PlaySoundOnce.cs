/*
 * Plays a named one-shot sound on either the plain or the fade-capable path and finishes straight
 * away. When the action runs at any speed other than Normal, it plays nothing new. Instead it
 * stops the current one-shot sound, or fades it out over 0.4 seconds if fading was requested.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    public class PlaySoundOnce : AbstractAction
    {
        private string m_soundName;
        private bool m_fade;

        public PlaySoundOnce(string _soundName)
        {
            m_soundName = _soundName;
            m_fade = false;
        }

        public PlaySoundOnce(string _soundName, bool _fade)
        {
            m_soundName = _soundName;
            m_fade = _fade;
        }

        public override bool CanAbortWhileExecuting
        {
            get
            {
                return true;
            }
        }

        protected override void ExecuteNow()
        {
            // Skipped or fast-forwarded runs stop the sound rather than start it, so a quick pass
            // through a sequence leaves no stray audio.
            if (ExecutionSpeed == ExecutionSpeed.Normal)
            {
                if (!m_fade)
                {
                    SoundManager.instance.PlaySoundOnce(m_soundName);
                }
                else
                {
                    SoundManager.instance.PlaySoundOnceToFade(m_soundName);
                }
                Finish();
            }
            else
            {
                if (!m_fade)
                {
                    SoundManager.instance.StopSoundOnce();
                }
                else
                {
                    SoundManager.instance.FadeOutSound(0.4f);
                }
                Finish();
            }
        }
    }
}
