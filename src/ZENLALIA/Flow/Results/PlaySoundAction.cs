using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action plays a sound once.
  /// </summary>
  public class PlaySoundAction : AbstractAction
  {
    private AudioClip m_snd;

    public PlaySoundAction(AudioClip _snd)
    {
      m_snd = _snd;
    }

    /// <summary>
    /// Finishes at once, without waiting for the clip to end.
    /// </summary>
    protected override void ExecuteNow()
    {
      SoundManager.instance.PlaySoundOnce(m_snd);
      Finish();
    }
  }
}
