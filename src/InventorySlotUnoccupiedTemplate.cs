/*
 * Picks the tooltip text for an inventory slot by reading that slot's state variable and choosing
 * the matching text variant.
 */
using System;
using System.Collections.Generic;

public class InventorySlotUnoccupiedTemplate : AbstractTooltipTemplate {

    public InventorySlotUnoccupiedTemplate() {}

    public override string GetText(string _tipID, IList<string> _params, ITooltipConfigMgr _vars)
    {
        // _params[0] must hold a numeric slot index; "3" reads inventory_slot_3_state.
        int slotIndex = Convert.ToInt32(_params[0]);
        string inventorySlotStateKey = string.Format("inventory_slot_{0}_state", slotIndex);
        string state = _vars.GetVar(inventorySlotStateKey, null);
        return GetDefaultText(GetValueLemmaID(_tipID, state));
    }
}
