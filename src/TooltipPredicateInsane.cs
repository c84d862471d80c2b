/// <summary>
/// Shows the tooltip only when the "insane" var equals "1".
/// </summary>
public class TooltipPredicateInsane : TooltipPredicateMatchVar
{
    public TooltipPredicateInsane() : base(TooltipConsts.Vars.VAL_INSANE, "1")
    {            
    }
}
