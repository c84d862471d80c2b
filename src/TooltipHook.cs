/*
 * Inspector-configured component that ties a scene object to a tooltip, exposing its ID, template
 * type, display predicate and parameters through ITooltipHook. It registers with the TooltipMgr
 * singleton on Awake and unregisters on OnDestroy, which drives the manager's touch-listening
 * count. OnActivate asks the manager to show the tooltip at this object's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TooltipHook : MonoBehaviour, ITooltipHook
{
    public string                 tooltipID;
    public TooltipType            type;
    public DisplayPredicate       displayCondition;
    public List<string>           parameters;

    #region MonoBehaviour method

    private void Awake()
    {
        TooltipMgr.Instance.RegisterHook(this);
    }

    private void OnDestroy()
    {
        TooltipMgr.Instance.UnregisterHook(this);
    }

    #endregion

    #region Pulic method

    public void OnActivate()
    {
        TooltipMgr.Instance.ShowTooltip(this);
    }

    #endregion

    #region ITooltipHook properties

    public string ID
    {
        get
        {
            return tooltipID;
        }
    }

    public TooltipType Class
    {
        get
        {
            return type;
        }
    }

    public DisplayPredicate DisplayCondition
    {
        get
        {
            return displayCondition;
        }
    }

    public List<string> Parameters
    {
        get
        {
            return parameters;
        }
    }

    public GameObject GameObj
    {
        get
        {
            return gameObject;
        }
    }

    #endregion
}
