/*
 * Display predicate that blocks every tooltip, ignoring parameters and vars.
 */
using System.Collections.Generic;

public class TooltipPredicateNever : ITooltipPredicate
{
    public bool ShouldShow(IList<string> _params, ITooltipConfigMgr _vars)
    {
        return false;
    }
}
