using UnityEngine;
using ValleRia.Core;
using ValleRia.Tick;

/// <summary>
/// Plays a music clip whose intro is heard once: each time the clip wraps around, play goes on
/// from the loop point instead of the start.
/// </summary>
public class IntroLoopMusic : ITickListener
{
    private AudioSource m_source;
    private AudioClip   m_clip;
    private float       m_loopPoint;
    private float       m_lastTime;
    private bool        m_ticking;

    public string AudioName
    {
        get { return m_clip != null ? m_clip.name : null; }
    }

    public AudioClip Clip
    {
        get { return m_clip; }
    }

    public float MusicLoopPoint
    {
        get { return m_loopPoint; }
    }

    /// <summary>
    /// _fromStart plays the clip from its beginning; otherwise from the source's current time.
    /// </summary>
    public void ChangeTrack(AudioSource _source, AudioClip _clip, float _loopPoint, bool _fromStart)
    {
        m_source = _source;
        m_clip = _clip;
        m_loopPoint = _loopPoint;

        m_source.clip = _clip;
        m_source.loop = true;
        if (_fromStart)
        {
            m_source.time = 0;
        }
        m_lastTime = m_source.time;
        m_source.Play();

        if (!m_ticking)
        {
            SW.TickAgent.AddListener(this);
            m_ticking = true;
        }
    }

    public void Destroy()
    {
        if (m_ticking)
        {
            SW.TickAgent.RemoveListener(this);
            m_ticking = false;
        }
        m_source = null;
        m_clip = null;
    }

    public void Tick(float _dt)
    {
        float time = m_source.time;

        // The source loops the whole clip; a time lower than the last one means it wrapped.
        if (time < m_lastTime)
        {
            m_source.time = m_loopPoint;
            time = m_loopPoint;
        }
        m_lastTime = time;
    }
}
