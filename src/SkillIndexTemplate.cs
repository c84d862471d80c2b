using System.Collections.Generic;

public class SkillIndexTemplate : AbstractTooltipTemplate {

    public SkillIndexTemplate() { }

    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        // First, get the skill whether from param or from variable
        string skill;
        // A skill given as parameter takes priority over the skill_category variable; with
        // neither, the skill is an empty string.
        if(_params.Count > 0)
            skill = _params[0];
        else
            skill = _vars.GetVar("skill_category", string.Empty);

        // Get the index difference string
        string variation = GetValueLemmaID(_tipID, GetVarBySkill(_vars, "skill_index_development_{0}", skill));
        // Text variant chosen by the development variable of the skill, which holds {0} for the
        // index difference.
        string variationText = GetDefaultText(variation);
        // Example: skill "memory" reads skill_index_diff_memory and puts it into the variant text.
        string skillIndexDiffStr = string.Format(variationText, GetVarBySkill(_vars, "skill_index_diff_{0}", skill));
        // Placeholders: {0} skill name, {1} skill index, {2} the fixed maximum of 1000, {3} the
        // difference text built above.
        return string.Format(GetDefaultText(GetTooltipID(skill, _tipID)),
                             MinigameInfo.GetSkillPretty(skill),
                             GetVarBySkill(_vars, "skill_index_{0}", skill),
                             1000, // max score
                             skillIndexDiffStr);
    }

    // CBI string is different
    private bool IsCBI(string _skill) { return _skill == "overall"; }

    // Use different tooltipID for CBI
    private string GetTooltipID(string _skill, string _tipID)
    {
        // The "overall" skill always uses the cbi_indicator text, whatever tip ID was asked for.
        return (IsCBI(_skill)) ? "cbi_indicator" : _tipID;
    }

    // Shortcut for computing new variable name and returning the var
    private string GetVarBySkill(ITooltipConfigMgr _vars, string _varFormat, string _skill)
    {
        // Missing variables read as an empty string, so the tooltip still formats.
        return _vars.GetVarWithFormat(_varFormat, string.Empty, _skill);
    }
}
