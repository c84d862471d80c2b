/*
 * Fills the default text with MinigameInfo.GetName of the minigame variable as {0} and the
 * difficulty level as {1}, with fallback strings given to GetVar.
 */
using System.Collections.Generic;

public class SkillRankTemplate : AbstractTooltipTemplate {

    public SkillRankTemplate() {}

    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {

        return string.Format(
            GetDefaultText(_tipID),
            MinigameInfo.GetName(_vars.GetVar("minigame", "this mini game")),
            _vars.GetVar("difficulty_level", "--unknown--")
        );
    }

}
