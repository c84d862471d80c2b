/// <summary>
/// Tooltip kinds; Default is zero and therefore the unset value.
/// </summary>
public enum TooltipType
{
    Default,
    PetbotNextRankRequirements,
    Percentile,
    Insane,
    SkillIndex,
    DifficultyRank,
    Accuracy,
    PetbotCurrentRank,
    InventorySlotUnoccupied
}
