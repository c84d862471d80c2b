/// <summary>
/// The condition under which a tooltip hook shows its tooltip (see TooltipPredicateFactory).
/// </summary>
public enum DisplayPredicate
{
    Never,
    Always,
    InsaneReached,
    InventorySlotUnoccupied
}
