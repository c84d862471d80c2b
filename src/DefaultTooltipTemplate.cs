using System.Collections.Generic;

/// <summary>
/// The default implementation of a tooltiptemplate
/// </summary>
public class DefaultTooltipTemplate : AbstractTooltipTemplate {

    /// <summary>
    /// Ignores the parameters and the variables, so the tip text is the untranslated default text
    /// for the tip ID as it stands.
    /// </summary>
    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        return GetDefaultText(_tipID);
    }
}
