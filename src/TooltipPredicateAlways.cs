/*
 * Display predicate that allows every tooltip, ignoring parameters and vars.
 */
using System.Collections.Generic;

public class TooltipPredicateAlways : ITooltipPredicate
{
    public bool ShouldShow(IList<string> _params, ITooltipConfigMgr _vars)
    {
        return true;
    }
}
