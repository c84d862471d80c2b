using System;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Events;
using System.Linq;
using ValleRia.Core;
using ZENLALIA;
using ZENLALIA.Scenes;
using ValleRia.Utils.String;
using ValleRia.Logging;
using ValleRia.Tick;

/// <summary>
/// A lazily created singleton that is not a MonoBehaviour. It holds the active tooltips and the
/// string vars read by predicates and templates, and hides every tooltip on any touch while hooks
/// are registered.
/// </summary>
public class TooltipMgr : EventDispatcher, IEventReceiver, ITickListener, ITooltipConfigMgr
{
    private IList<Tooltip>              m_activeTips;
    private int                         m_registeredHooks;
    private TooltipPolicy               m_policy;
    private IDictionary<string, string> m_vars;

    private static TooltipMgr instance;

    #region Public method

    public TooltipMgr()
    {
        m_activeTips = new List<Tooltip>();
        m_vars = new Dictionary<string, string>();
    }

    public static TooltipMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TooltipMgr();
            }

            return instance;
        }
    }

    /// <summary>
    /// Hooks are counted, not stored, so registering the same hook twice counts twice. Touch
    /// listening starts only on the step from 0 to 1.
    /// </summary>
    public void RegisterHook(ITooltipHook _hook)
    {
        m_registeredHooks++;

        if (m_registeredHooks == 1)
        {
            StartListeningToTouches();
        }
    }

    public void UnregisterHook(ITooltipHook _hook)
    {
        m_registeredHooks--;

        if (m_registeredHooks == 0)
        {
            StopListeningToTouches();
        }
        else if (m_registeredHooks < 0)
        {
            m_registeredHooks = 0;
        }
    }

    public void ShowTooltip(ITooltipHook _hook)
    {
        string     tipID = _hook.ID;
        Vector3    pos = _hook.GameObj.transform.position;
        // A blocked tooltip creates no object.
        ITooltipPredicate predicate = TooltipPredicateFactory.CreatePredicate(_hook.DisplayCondition);

        if (!predicate.ShouldShow(_hook.Parameters, this))
        {
            ValleRia.Logging.Logger.Debug("Predicate " + predicate + " blocked tooltip : " + tipID, null);
            return;
        }

        ValleRia.Logging.Logger.Debug("Show tooltip : " + tipID, null);
        

        ITooltipTemplate template = TooltipTemplateFactory.CreateTemplate(_hook.Class);
        string text = template.GetText(tipID, _hook.Parameters, this);
        Tooltip tip = CreateTooltip(tipID);
        tip.name = GetName(tipID);
        // Setup must come before AddListener, which needs the dispatcher, and before Position,
        // which needs the label.
        tip.Setup(tipID, text);
        tip.AddListener(this);
        tip.Position(pos);
        tip.EnableAutohide(GetAutohideDur(text));

        // Must run before AddActive, so the one-at-a-time policy hides the previous tooltip rather
        // than the new one.
        ApplyPolicy();
        AddActive(tip);
        
        DispatchEvent(new TooltipCreated(tip));

        ZENLALIAAnalytics.instance.TooltipShown(tipID);
    }

    /// <summary>
    /// Removal happens in OnDestroy, which Unity runs after this loop, so the list does not change
    /// while it is being enumerated.
    /// </summary>
    public void HideAll()
    {
        foreach (Tooltip tip in m_activeTips)
        {
            tip.Hide();
        }
    }
    
    /// <summary>
    /// Set a tooltip var considered an internal 
    /// mapping, to be used by tooltip templates.
    /// For example, this is used to define placeholders
    /// in text such as "You have #percentile# percent of
    /// players in your category" -> hashed-out percentile
    /// gets replaced by the var's value.
    /// </summary>
    public void SetVar(string _key, string _value)
    {
        m_vars[_key] = _value;
    }
    
    /// <summary>
    /// Set a tooltip var considered an internal 
    /// mapping, to be used by tooltip templates.
    /// For example, this is used to define placeholders
    /// in text such as "You have #percentile# percent of
    /// players in your category" -> hashed-out percentile
    /// gets replaced by the var's value.
    /// 
    /// Use this to set multiple vars more concisely.
    /// Example:
    /// SetVars("percentile", "95", "accuracy", "8.0");
    /// </summary>
    public void SetVars(params string[] _keys_and_values)
    {
        // An odd count throws before anything is set. A repeated key keeps its last value.
        if (_keys_and_values.Count() % 2 == 1)
        {
            throw new ArgumentException("There must be an equal number of keys and values: " + string.Join(",", _keys_and_values));
        }
        for (int i = 0; i < _keys_and_values.Count(); i += 2)
        {
            SetVar(_keys_and_values[i], _keys_and_values[i + 1]);
        }
    }
    
    /// <summary>
    /// Get a tooltip var considered an internal 
    /// mapping; returns _fallback if _key not found.
    /// </summary>
    public string GetVar(string _key, string _fallback = null)
    {
        string value;

        if (!m_vars.TryGetValue(_key, out value))
        {
            return _fallback;
        }

        return value;
    }

    /// <summary>
    /// Shortcut to concatenate params inside a string format,
    /// useful for programmatically fetching variables.
    /// </summary>
    public string GetVarWithFormat(string _keyFormat, string _fallback, params string[] _params)
    {
        string value;
        // Example: the skill-index format with "3" reads "skill_index_3".
        string key = string.Format(_keyFormat, _params);

        if (!m_vars.TryGetValue(key, out value))
        {
            return _fallback;
        }

        return value;
    }

    #endregion

    #region Private methods

    private string GetName(string _tipID)
    {
        return "Tooltip_" + _tipID;
    }

    /// <summary>
    /// The rate is applied to words split on spaces, not to characters. Example: 34 words / 170 =
    /// 0.2 min, or 12 s. Empty text gives zero.
    /// </summary>
    private TimeSpan GetAutohideDur(string _text)
    {
        const int charactersPerMinute = 170;
        IList<string> words = _text.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        var perMin = (float)words.Count / charactersPerMinute;

        return TimeSpan.FromMinutes(perMin);
    }

    private void HideTooltip(Tooltip _tip)
    {
        _tip.Hide();
    }

    private void AddActive(Tooltip _tip)
    {
        m_activeTips.Add(_tip);
    }

    private void RemoveActive(Tooltip _tip)
    {
        m_activeTips.Remove(_tip);
    }

    private Tooltip CreateTooltip(string _tipID)
    {
        GameObject    prefab = Resources.Load<GameObject>("Prefabs/Misc/Tooltip");
        GameObject    scene = GetCurrentScene();
        // The tooltip is parented under the current scene, so it is destroyed with the scene and
        // its OnDestroy still reports.
        GameObject    obj = NGUITools.AddChild(scene, prefab);
        Tooltip       tip = obj.GetComponent<Tooltip>();

        return tip;
    }

    private void ApplyPolicy()
    {
        switch (m_policy)
        {
            case TooltipPolicy.AllowOne:
                ApplyOnePolicy();
                break;
            case TooltipPolicy.AllowMany:
                ApplyManyPolicy();
                break;
        }
    }

    private void ApplyManyPolicy()
    {
    }

    /// <summary>
    /// Hides only the most recently added tooltip.
    /// </summary>
    private void ApplyOnePolicy()
    {
        if (m_activeTips.Count == 0)
        {
            return;
        }
        //take into account that this will destroy the old one, not position the new one...which would be cool imho.
        HideTooltip(m_activeTips[m_activeTips.Count - 1]);
    }

    private bool TooltipIsActive(string _tipID)
    {
        foreach (Tooltip tip in m_activeTips)
        {
            if (tip.TooltipID == _tipID)
            {
                return true;
            }
        }

        return false;
    }

    private void StartListeningToTouches()
    {
        SW.TickAgent.AddListener(this);
    }

    private void StopListeningToTouches()
    {
        SW.TickAgent.RemoveListener(this);
    }

    private GameObject GetCurrentScene()
    {
        // The current scene must be a MonoBehaviour; otherwise the cast yields null and the next
        // line throws.
        MonoBehaviour scene = Scenes.Instance.CurrentScene as MonoBehaviour;

        return scene.gameObject;
    }

    #endregion

    #region Handling events

    public void notify(ValleRia.Events.Event _event)
    {
        if (_event.type == TooltipDestroyed.EVENT_ID)
        {
            // Listeners are notified while the tooltip is still in the active list.
            DispatchEvent(_event);

            TooltipDestroyed tooltipEvent = _event as TooltipDestroyed;

            RemoveActive(tooltipEvent.TooltipObject);
        }
    }

    #endregion

    #region Ticking

    /// <summary>
    /// Runs only while at least one hook is registered.
    /// </summary>
    public void Tick(float _dt)
    {
        if (UICamera.touchCount > 0)
        {
            HideAll();
        }
    }

    #endregion
}
