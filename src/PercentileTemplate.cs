/*
 * Builds the percentile tooltip, picking online or offline text by a status flag, then inserting
 * the percentile value.
 */
using System.Collections.Generic;


public class PercentileTemplate : SingleValueTemplate {

    public PercentileTemplate() : base("percentile", "0.0") { }

    /// <summary>
    /// Any percentile_status other than "1", including the "0" fallback, selects the offline text.
    /// </summary>
    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        // Get the subject:
        var subject = _vars.GetVar("percentile_status", "0") == "1" ? "online" : "offline";

        // Get the appropriate string
        string tipKey = string.Format("tooltip_percentile_{0}", subject);
        string str = Translate(tipKey);

        return string.Format(str, GetVarValue(_vars));
    }
}
