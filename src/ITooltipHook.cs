using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What TooltipMgr reads from a trigger to show its tooltip.
/// </summary>
public interface ITooltipHook
{
    string ID { get; }
    TooltipType Class { get; }
    DisplayPredicate DisplayCondition { get; }
    List<string> Parameters { get; }
    GameObject GameObj { get; }
}
