/*
 * Shows the tooltip when the slot named by the first parameter is locked or empty, so the
 * parameter "2" reads the var inventory_slot_2_state.
 */
using System.Collections;
using System.Collections.Generic;

public class TooltipPredicateUnoccupiedInventorySlot : ITooltipPredicate
{
    public bool ShouldShow(IList<string> _params, ITooltipConfigMgr _vars)
    {
        int             id = System.Convert.ToInt32(_params[0]);
        string          state = _vars.GetVar(string.Format(TooltipConsts.Vars.VAL_INV_SLOT_STATE_FORMAT, id));
        
        return state == TooltipConsts.Vars.VAL_INV_SLOT_STATE_LOCKED || state == TooltipConsts.Vars.VAL_INV_SLOT_STATE_EMPTY;
    }
}
