/*
 * Static registry of open panels, kept in opening order, plus a shared event dispatcher. Panels
 * report themselves through HandlePanelOpened and HandlePanelClosed. These update the list and
 * then dispatch PanelOpened or PanelClosed carrying the new list of panel IDs. LatestPanel is the
 * most recently added panel still in the list.
 */
using System.Collections.Generic;
using System.Linq;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Collections;

public static class GenericPanelMgr
{
    private static IList<IPanel> m_currentPanels;
    private static EventDispatcher m_dispatcher;

    static GenericPanelMgr()
    {
        m_currentPanels = new List<IPanel>();
        m_dispatcher = new EventDispatcher();
    }

    /// <summary>
    /// Closes from a snapshot so the loop stays valid if Close leads to the panel being removed
    /// from m_currentPanels during iteration.
    /// </summary>
    public static void ForceRemoveAll()
    {
        List<IPanel> copy = m_currentPanels.ToList();

        foreach (var panel in copy)
        {
            panel.Close("auto");
        }
    }

    public static void HandlePanelOpened(IPanel _panel)
    {
        // The list is updated before dispatching, so listeners already see the new panel in the
        // names list.
        m_currentPanels.Add(_panel);
        DispatchEvent(new PanelOpened(_panel.PanelID, AllActivePanelNames));

        Logger.Info("<color=#0050ee>++ GenericPanelMgr added <color=#ffffff>" + LatestPanelName + "</color>, now " + TotalOpenPanels +
            " are open: <color=#bb00bb>" + AllActivePanelNames.Dump() + "</color></color>");
    }

    public static void HandlePanelClosed(IPanel _panel)
    {
        // Removes only the first matching entry. A panel not in the list leaves it unchanged, but
        // the close event is still dispatched.
        m_currentPanels.Remove(_panel);
        DispatchEvent(new PanelClosed(_panel.PanelID, AllActivePanelNames));

        Logger.Info("<color=#0050ee>-- GenericPanelMgr removed <color=#ffffff>" + _panel.PanelID + "</color>, now " +
            TotalOpenPanels + " are open: <color=#bb00bb>" + AllActivePanelNames.Dump() + "</color></color>");
    }

    public static string LatestPanelName
    {
        get
        {
            var panel = LatestPanel;
            return panel != null ? panel.PanelID : null;
        }
    }

    public static IPanel LatestPanel
    {
        get
        {
            // Null when no panel is open.
            return m_currentPanels.Count > 0 ? m_currentPanels[m_currentPanels.Count - 1] : null;
        }
    }

    public static IList<string> AllActivePanelNames
    {
        get
        {

            // Builds a fresh list on each call, so callers get a snapshot that later opens and
            // closes do not change.
            return m_currentPanels.ToList().ConvertAll(item => item.PanelID).ToList();
        }
    }

    public static int TotalOpenPanels
    {
        get
        {
            return m_currentPanels.Count;
        }
    }

    public static void AddListener(IEventReceiver _listener, int _priority)
    {
        m_dispatcher.AddListener(_listener, _priority);
    }

    public static void AddListener(IEventReceiver _listener)
    {
        m_dispatcher.AddListener(_listener);
    }

    public static void RemoveListener(IEventReceiver _listener)
    {
        m_dispatcher.RemoveListener(_listener);
    }

    public static bool HasListener(IEventReceiver _listener)
    {
        return m_dispatcher.HasListener(_listener);
    }

    public static void DispatchEvent(ValleRia.Events.Event _event)
    {
        m_dispatcher.DispatchEvent(_event);
    }
}
