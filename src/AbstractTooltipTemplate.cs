using System.Collections.Generic;

/// <summary>
/// Base of the tooltip templates. The text of a tip is the translation of "tooltip_" plus its ID;
/// a variant of a tip, chosen by a value, has the ID "tipID_value".
/// </summary>
public abstract class AbstractTooltipTemplate : ITooltipTemplate
{
    private const string TOOLTIP_KEY_PREFIX = "tooltip_";

    public abstract string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars);

    protected string GetDefaultText(string _tipID)
    {
        return Translate(TOOLTIP_KEY_PREFIX + _tipID);
    }

    protected string GetValueLemmaID(string _tipID, string _value)
    {
        return string.Format("{0}_{1}", _tipID, _value);
    }

    protected string Translate(string _key)
    {
        return TextManager.Translate(_key);
    }
}
