using System.Collections.Generic;

/// <summary>
/// Decides whether a tooltip shows, from the hook's parameters and the tooltip vars.
/// </summary>
public interface ITooltipPredicate
{
    bool ShouldShow(IList<string> _params, ITooltipConfigMgr _vars);
}
