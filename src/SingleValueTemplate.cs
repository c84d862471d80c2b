/*
 * Base for tooltips that show one named variable: subclasses pass its ID and fallback, and GetText
 * fills the default text's {0} with it.
 */
using System.Collections.Generic;


public abstract class SingleValueTemplate : AbstractTooltipTemplate
{
    private string m_varID;
    private string m_defaultVal;

    public SingleValueTemplate(string _varID, string _defaultVal)
    {
        m_varID = _varID;
        m_defaultVal = _defaultVal;
    }

    protected string GetVarValue(ITooltipConfigMgr _vars)
    {
        return _vars.GetVar(m_varID, m_defaultVal);
    }

    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        // Get the appropriate string
        string str = GetDefaultText(_tipID);

        // string.Format throws if the text uses placeholders beyond {0}.
        return string.Format(str, GetVarValue(_vars));
    }
}
