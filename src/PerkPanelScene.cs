/*
 * Shows a perk screen with one row per perk, cloned from a template row, and binds each row's
 * upgrade and equip buttons by method name to handlers that take the perk ID. Upgrading unlocks
 * the next rank's resource and waits for a single TransactionComplete event before refreshing.
 * Equipping toggles the perk in the IPerkInventory and refreshes half a second later. Adding a
 * slot raises a resource count and refreshes at once. The perk maps are filled once in Start, so
 * later refreshes only cover perks that existed then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Perks;
using ZENLALIA.Scenes;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Resources;
using ValleRia;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Tick;
using UnityEngine;
using Application = ValleRia.Application;
using Logger = ValleRia.Logging.Logger;


public class PerkPanelScene : GraphicLayer
{
    public UIGrid allPerksRowPrefab;
    public UILabel perkPointsLabel;
    public UILabel inventoryContentsLabel;
    public UILabel inventorySlotsLabel;
    
    /// <summary>
    /// Keyed by perk ID and filled only by CreateDynamicTable, so a duplicate perk ID would make
    /// Dictionary.Add throw there.
    /// </summary>
    private IDictionary<string, UILabel> m_perkLabels;
    private IDictionary<string, UIButton> m_upgradeButtonsByPerk;
    private IDictionary<string, UIButton> m_equipButtonsByPerk;
    
    
    public override void OnKeyBack()
    {
        Scenes.Instance.PopScene();
    }


    /// <summary>
    /// The maps must exist before CreateDynamicTable fills them, and the table must be built before
    /// UpdateAll iterates them.
    /// </summary>
    private void Start()
    {
        m_perkLabels = new Dictionary<string, UILabel>();
        m_upgradeButtonsByPerk = new Dictionary<string, UIButton>();
        m_equipButtonsByPerk = new Dictionary<string, UIButton>();
        
        CreateDynamicTable();
        
        UpdateAll();
    }


    public void OnAddSlotBtnClick()
    {
        CheckAddInventorySlot();
    }


    private void UpdateAll()
    {
        UpdatePerkPoints();
        UpdateInventorySlots();
        UpdateInventory();
        UpdateTable();
    }


    /// <summary>
    /// Each clone goes under the template's parent, shifted down by index times 60, so the third
    /// perk (index 2) sits 120 units below the template. The template is destroyed after the loop,
    /// which leaves only the clones.
    /// </summary>
    private void CreateDynamicTable()
    {
        int perkIndex = 0;
        IPerkStateProvider stateProvider = StateProvider;
        float rowHeight = 60f;
        foreach(Perk perk in InfoProvider.AllItems)
        {
            GameObject row = (NGUITools.AddChild(allPerksRowPrefab.transform.parent.gameObject, allPerksRowPrefab.gameObject));
            row.transform.localPosition = allPerksRowPrefab.transform.localPosition + (Vector3.down * perkIndex * rowHeight);

            UILabel perkLabel = row.gameObject.transform.FindChild("perk-lbl").GetComponent<UILabel>();
            m_perkLabels.Add(perk.ID, perkLabel);

            UIButton upgradeBtn = row.gameObject.transform.FindChild("perk-addrank-btn").GetComponent<UIButton>();
            m_upgradeButtonsByPerk.Add(perk.ID, upgradeBtn);
            // The handler is found from the string "UpgradePerk", so renaming that method breaks
            // the button without a compile error.
            AddOnClick(upgradeBtn, "UpgradePerk", perk.ID);

            UIButton equipBtn = row.gameObject.transform.FindChild("perk-equip-btn").GetComponent<UIButton>();
            m_equipButtonsByPerk.Add(perk.ID, equipBtn);
            AddOnClick(equipBtn, "ToggleEquipPerk", perk.ID);
            
            ++perkIndex;
        }
        
        Destroy(allPerksRowPrefab.gameObject);
    }


    private void UpgradePerk(string _perkID)
    {
        Logger.Warning("Check upgrade perk: " + _perkID);

        // Null covers two cases: the perk is already at TotalRanks, or no resource exists for the
        // next rank. Both show the same max-rank alert.
        string nextRankID = GetNextPerkUpgradeID(_perkID);
        if (nextRankID == null)
        {
            string msg = "Max rank (" + StateProvider.GetOwnedPerkRank(_perkID) + ") reached for perk '" + _perkID + "'";
            ShowGenericAlert(msg);
            return;
        }
        
        // The listener is registered before UnlockResource is called, so a completion raised
        // during the unlock is still caught. Success refreshes every label, and failure names the
        // rank resource.
        EventReceiver<TransactionComplete>.ListenOnce(Brimenex.Core.Luminus.Instance, delegate(TransactionComplete _event)
        {
            if (_event.Success)
            {
                UpdateAll();
            }
            else
            {
                ShowGenericAlert("Failed to unlock '" + nextRankID + "'.");
            }
        });
        
        ZENLALIALumHelper.Instance.UnlockResource(nextRankID);
    }

    
    private void ToggleEquipPerk(string _perkID)
    {
        Logger.Warning("Toggle equip perk: " + _perkID);
        
        IPerkInventory inventory = Application.ServicesByType.GetService<IPerkInventory>();
        // Perks below rank 1 are rejected before the inventory is touched.
        if (StateProvider.GetOwnedPerkRank(_perkID) < 1)
        {
            ShowGenericAlert("You must first upgrade the perk to at least Rank 1, and then equip it.");    
            return;
        }
        
        string errorMsg = null;
        // Equipped perks are removed. Otherwise the perk is added, and a false result from AddPerk
        // means there was no free slot.
        if (inventory.HasPerk(_perkID))
        {
            inventory.RemovePerk(_perkID);
            errorMsg = "Failed to remove '" + _perkID + "' from the inventory";
        }
        else
        {
            bool success = inventory.AddPerk(_perkID);
            if (!success)
            {
                ShowGenericAlert("No more room in the inventory for perk '" + _perkID + "'");
            }
            else
            {
                errorMsg = "Failed to add '" + _perkID + "' to the inventory";
            }
        }
        
        // Labels refresh 0.5 seconds after this call, not during it.
        TickHelper.SetTimeout(0.5f, delegate(float _dt)
        {
            UpdateAll();   
        });
    }

    
    /// <summary>
    /// EventDelegate finds the method by name on this scene, and parameters[0] carries the perk ID
    /// into it. Each call adds a new UIEventTrigger to the button.
    /// </summary>
    private void AddOnClick(UIButton _btn, string _callbackName, object _param)
    {
        EventDelegate clickCallback = new EventDelegate(this, _callbackName);
        clickCallback.parameters[0] = new EventDelegate.Parameter(_param);
        
        UIEventTrigger trigger = _btn.gameObject.AddComponent<UIEventTrigger>();
        trigger.onClick.Add(clickCallback);
    }
    
    
    private void UpdateTable()
    {
        UpdatePerkState();
        UpdateUpgradeButtonLabels();
        UpdateEquipButtonLabels();
    }


    private void UpdatePerkState()
    {
        IPerkStateProvider stateProvider = StateProvider;
        foreach(KeyValuePair<string, UILabel> pair in m_perkLabels)
        {
            string perkID = pair.Key;
            int ownedRank = stateProvider.GetOwnedPerkRank(perkID);
            // For example, an owned rank of 2 gives "speed: 2", and an unowned perk gives
            // "(speed)".
            string txt = (ownedRank > 0? (perkID + ": " + ownedRank) : "("+perkID+")");
            pair.Value.text = txt;
        }
    }
    
    
    private void UpdateUpgradeButtonLabels()
    {
        IPerkStateProvider stateProvider = StateProvider;
        IPerkInfoProvider infoProvider = InfoProvider;
        foreach(KeyValuePair<string, UIButton> pair in m_upgradeButtonsByPerk)
        {
            string perkID = pair.Key;
            int ownedRank = stateProvider.GetOwnedPerkRank(perkID);
            Perk perk = infoProvider.GetItem(perkID);
            string txt;
            
            // If the perk has 3 ranks and rank 1 is owned, the label shows the cost of rank 2. A
            // fully ranked perk shows "-".
            if (ownedRank < perk.TotalRanks)
            {
                // Get the cost of the next rank
                int nextRank = ownedRank >= 1? ownedRank+1 : 1;
                // A missing rank resource or cost is reported as 0, which shows "0p".
                txt = GetPerkPointCost(perkID, nextRank) + "p";
            }
            else 
            {
                txt = "-";   
            }
            pair.Value.GetComponentInChildren<UILabel>().text = txt;
        }
    }


    private void UpdateEquipButtonLabels()
    {
        IPerkInventory inventory = Application.ServicesByType.GetService<IPerkInventory>();
        IList<string> equippedPerks = inventory.ActivePerks;
        
        foreach(KeyValuePair<string, UIButton> pair in m_equipButtonsByPerk)
        {
            string perkID = pair.Key;
            string txt = "Equip";
            // The text is chosen by membership in ActivePerks, so it matches the inventory rather
            // than the owned rank.
            if (equippedPerks.Contains(perkID))
            {
                txt = "Unequip";
            }
            pair.Value.GetComponentInChildren<UILabel>().text = txt;
        }
    }


    private void UpdatePerkPoints()
    {
        // The value is the user's current "perk_points" resource count.
        perkPointsLabel.text = Luminus.Instance.UserStateMgr.GetResourceCount("perk_points").ToString();
    }
    
    
    private void UpdateInventorySlots()
    {
        IPerkInventorySlotProvider slotProvider = Application.ServicesByType.GetService<IPerkInventorySlotProvider>();
        // With 2 available slots out of 4, the label reads "2 / 4 slots".
        inventorySlotsLabel.text = slotProvider.AvailableSlots + " / " + slotProvider.MaxSlots + " slots";
    }
    
    
    private void UpdateInventory()
    {
        List<string> perkLabels = new List<string>();
        
        IPerkInventory inventory = Application.ServicesByType.GetService<IPerkInventory>(); 
        IPerkInventorySlotProvider slotProvider = Application.ServicesByType.GetService<IPerkInventorySlotProvider>();
        IPerkStateProvider stateProvider = StateProvider;
        
        IList<string> equippedPerks = inventory.ActivePerks;
        // With MaxSlots 4, AvailableSlots 3 and one perk equipped, the text is "a: 2, [free],
        // [free], [locked]". Equipped perks at an index of MaxSlots or higher are not listed.
        for(int i=0; i<slotProvider.MaxSlots; i++)
        {
            if (i < equippedPerks.Count)
            {
                string perkID = equippedPerks[i];
                perkLabels.Add(perkID + ": " + stateProvider.GetOwnedPerkRank(perkID));
            }
            else
            {
                if (i < slotProvider.AvailableSlots)
                {
                    perkLabels.Add("[free]");
                }
                else
                {
                    perkLabels.Add("[locked]");
                }
            }
        }
        
        inventoryContentsLabel.text = string.Join(", ", perkLabels.ToArray());
    }
    
    
    private void CheckAddInventorySlot()
    {
        IPerkInventorySlotProvider slotProvider = Application.ServicesByType.GetService<IPerkInventorySlotProvider>();
        // Once AvailableSlots reaches MaxSlots, the resource is not incremented.
        if (slotProvider.AvailableSlots >= slotProvider.MaxSlots)
        {
            ShowGenericAlert("You have already reached the maximum number of inventory slots.");
            return;
        }
        
        Luminus.Instance.UserStateMgr.AddResourceCount("perk_inventory_slots", 1);
        UpdateAll();
    }
    
    
    
    /// <summary>
    /// The service is looked up again on every access rather than cached, so a replaced service is
    /// picked up.
    /// </summary>
    private IPerkStateProvider StateProvider
    {
        get { return Application.ServicesByType.GetService<IPerkStateProvider>(); }
    }


    private IPerkInfoProvider InfoProvider
    {
        get { return Application.ServicesByType.GetService<IPerkInfoProvider>(); }
    }


    /// <summary>
    /// The perk ID and rank are mapped to a rank-specific resource name, and that resource's
    /// perk_points cost is read. The method returns 0 when the resource or its VirtualCost is
    /// missing.
    /// </summary>
    private int GetPerkPointCost(string _perkID, int _rank)
    {
        string rankPerkID = ZENLALIA.Perks.PerkUtils.GetPerkNameByRank(_perkID, _rank);
        GameResource res = Luminus.Instance.GetResource(rankPerkID);
        if (res == null)
        {
            return 0;
        }
        FriendlyGameResource friendlyPerk = new FriendlyGameResource(res);
        if (friendlyPerk.VirtualCost == null)
        {
            return 0;
        }
        return friendlyPerk.VirtualCost.GetResourceCount("perk_points");
    }
    
    
    /// <summary>
    /// An owned rank of 0 targets rank 1, and an owned rank of 2 targets rank 3. The method returns
    /// the resource's own Name rather than the computed ID.
    /// </summary>
    private string GetNextPerkUpgradeID(string _perkID)
    {
        int ownedRank = StateProvider.GetOwnedPerkRank(_perkID);
        int maxRank = InfoProvider.GetItem(_perkID).TotalRanks;
        if (ownedRank >= maxRank)
        {
            return null;
        }
        int nextRank = ownedRank >= 1? ownedRank + 1 : 1;
        
        string nextPerkID = ZENLALIA.Perks.PerkUtils.GetPerkNameByRank(_perkID, nextRank);
        GameResource perkRes = Luminus.Instance.GetResource(nextPerkID);
        if (perkRes == null)
        {
            return null;
        }
        
        return perkRes.Name;
    }
}
