/*
 * Returns the tooltip's default text for its ID, ignoring parameters and variables.
 */
using System.Collections.Generic;

public class PetbotNextRankRequirementsTemplate : AbstractTooltipTemplate {

    public PetbotNextRankRequirementsTemplate() { }

    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        return GetDefaultText(_tipID);
    }
}
