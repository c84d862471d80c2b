/*
 * Narrows the any-of-values predicate to one required value for a single var.
 */
using System.Collections.Generic;

public abstract class TooltipPredicateMatchVar : TooltipPredicateMatchAnyOfVars
{
    public TooltipPredicateMatchVar(string _varID, string _varValue) : base(_varID, new List<string> { _varValue })
    {            
    }
}
