/*
 * Base predicate that shows a tooltip when one var's current value is in a fixed allowed list.
 * Hook parameters are ignored, and with TooltipMgr an unset var reads as null.
 */
using System.Collections;
using System.Collections.Generic;

public abstract class TooltipPredicateMatchAnyOfVars : ITooltipPredicate
{
    private string               m_varID;
    private IList<string>        m_varValues;
    
    public TooltipPredicateMatchAnyOfVars(string _varID, IList<string> _varValues)
    {
        m_varID = _varID;
        m_varValues = _varValues;
    }
    
    public bool ShouldShow(IList<string> _params, ITooltipConfigMgr _vars)
    {
        return m_varValues.Contains(_vars.GetVar(m_varID));
    }
}
