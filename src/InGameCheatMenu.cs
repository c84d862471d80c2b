using System;
using UnityEngine;
using ValleRia.Events;
using ZENLALIA.Model.Events;
using Event = ValleRia.Events.Event;

/// <summary>
/// The developers' in-game menu: while the in-game test menu is on in a debug build, its buttons
/// ask the game for a correct, wrong or partly correct answer, the end of the time or more time.
/// It hears the game's events and sends its requests to its listeners.
/// </summary>
public class InGameCheatMenu : MonoBehaviour, IEventTwoWayComm
{
    private static readonly TimeSpan EXTRA_TIME = TimeSpan.FromSeconds(10);

    private EventDispatcher m_eventDispatcher = new EventDispatcher();
    private bool            m_answerIsGradual;
    private string          m_lastGameEvent = string.Empty;

    public void SetAnswerIsGradual(bool _answerIsGradual)
    {
        m_answerIsGradual = _answerIsGradual;
    }

    private void OnGUI()
    {
        if (!Developer.isDebugBuild || !Developer.instance.testIngameMenu)
        {
            return;
        }

        GUILayout.BeginArea(new Rect(10, 10, 200, 400));
        GUILayout.Label(m_lastGameEvent);

        if (GUILayout.Button(new GUIContent("Correct answer")))
        {
            DispatchEvent(new SimulateCorrectAnswer());
        }
        if (GUILayout.Button(new GUIContent("Wrong answer")))
        {
            DispatchEvent(new SimulateWrongAnswer());
        }
        if (m_answerIsGradual && GUILayout.Button(new GUIContent("Partly correct answer")))
        {
            DispatchEvent(new SimulatePartialCorrectAnswer());
        }
        if (GUILayout.Button(new GUIContent("Time complete")))
        {
            DispatchEvent(new SimulateTimeComplete());
        }
        if (GUILayout.Button(new GUIContent("+" + EXTRA_TIME.TotalSeconds + " s")))
        {
            DispatchEvent(new SimulateTimeExtention(EXTRA_TIME));
        }

        GUILayout.EndArea();
    }

    #region IEventReceiver

    public void notify(Event _event)
    {
        m_lastGameEvent = _event.type;
    }

    #endregion

    #region IEventDispatcher

    public void AddListener(IEventReceiver _listener)
    {
        m_eventDispatcher.AddListener(_listener);
    }

    public void AddListener(IEventReceiver _listener, int _priority)
    {
        m_eventDispatcher.AddListener(_listener, _priority);
    }

    public void RemoveListener(IEventReceiver _listener)
    {
        m_eventDispatcher.RemoveListener(_listener);
    }

    public bool HasListener(IEventReceiver _listener)
    {
        return m_eventDispatcher.HasListener(_listener);
    }

    public void DispatchEvent(Event _event)
    {
        m_eventDispatcher.DispatchEvent(_event);
    }

    #endregion
}
