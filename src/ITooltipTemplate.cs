using System.Collections.Generic;

/// <summary>
/// Builds the text of a tooltip from its ID, the hook's parameters and the tooltip vars.
/// </summary>
public interface ITooltipTemplate
{
    string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars);
}
