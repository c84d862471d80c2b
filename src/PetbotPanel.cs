/*
 * Builds a profile panel that shows a grid of perk inventory slots and two grids of selectable pet
 * bots. Initialize must run once before anything else, and it works in a fixed order: it fetches
 * the perk services, fills the ID lists, finds the child components, sets up the header and each
 * slot and selection, and then lays out the slots from the active perks. Later, OnInfoClose
 * reconciles one perk's ownership with what the slots show, equipping or freeing a slot and
 * refreshing its selection and the header. Every slot change also writes a per-slot tooltip
 * variable.
 */
using System;
using System.Collections.Generic;

using ValleRia;
using Application = ValleRia.Application;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.PersistentStorage;

using ZENLALIA;
using ZENLALIA.Flow;
using ZENLALIA.Perks;

public class PetbotPanel : AbstractPanel
{
	public const string Name = "PetbotsPanel";
	
    private UIPanel m_panel;
    private UIGrid m_inventoryGrid;
    private UIPanel m_availableBotsPanel;
    private UIGrid m_petBotsGrid1;
    private UIGrid m_petBotsGrid2;

    private InventorySlot[] m_inventorySlots;
    private PetbotSelection[] m_petbotSelections1;
    private PetbotSelection[] m_petbotSelections2;

    private ProfilePanelHeader m_profileHeader;

    private IPerkStateProvider m_stateProvider;
    private IPerkInfoProvider m_infoProvider;
    private IPerkInventory m_perkInventory;

    private IList<string> m_petBotSelectionIDs1;
    private IList<string> m_petBotSelectionIDs2;


    #region Lifecycle Methods
    /// <summary>
    /// The order is required: the ID lists must exist before InitializePetbotSelections indexes
    /// them, SetupReferences must fill the slot and selection arrays before anything uses them, and
    /// SetupInventory needs slots that are already initialized.
    /// </summary>
    public void Initialize(int _level, int _xp)
    {
        InitializeProviders();
        
        GetAvailablePetbotIDs();

        SetupReferences();

        InitializeProfileHeader(_level, _xp);

        InitializeInventorySlots();

        InitializePetbotSelections();

        SetupInventory();
    }

    protected sealed override void InitializeCustom()
    {
    }

    protected sealed override void EnableCustom()
    {
    }

    protected sealed override void DisableCustom()
    {
    }

    protected sealed override void OnCloseCustom()
    {
    }

    protected override void OpenSection(string _sectionID)
    {
    }
    #endregion


    #region IPanel Implementation
    protected sealed override PanelActions DefaultActionPack
    {
        get { return new PanelActions(); }
    }

    // Top level IPanel property implementations
    public override string PanelID
    {
        get { return Name; }
    }
    #endregion


    #region Initializer Helper Methods
    private void InitializeProviders()
    {
        m_stateProvider = Application.ServicesByType.GetService<IPerkStateProvider>();
        m_infoProvider = Application.ServicesByType.GetService<IPerkInfoProvider>();
        m_perkInventory = Application.ServicesByType.GetService<IPerkInventory>();
    }

    private void GetAvailablePetbotIDs()
    {
        // Each entry is paired by position with a child of the matching grid, so the first child
        // of petbots_grid_1 gets the first ID here. A grid must not have more children than its
        // list has entries, or InitializePetbotSelections indexes past the end.
        m_petBotSelectionIDs1 = new List<string>()
        {
            "TimeExtraSecondsEnd",
            "MistakeRegularSave",
            "MistakeInsaneSave",
            "ExtraMovesEnd"
        };

        m_petBotSelectionIDs2 = new List<string>()
        {
            "ScoreSpeedComboMultiplier",
            "EnergyRefillForBestScore",
            "TokenMultiplier",
            "MistakeScoreBonusFlawless"
        };
    }

    private void SetupReferences()
    {
        m_panel = GetComponent<UIPanel>();

        m_inventoryGrid = m_panel.transform.FindChild("inventory_grid").GetComponent<UIGrid>();
        // Child order under inventory_grid defines the slot index used by Equip, Lock, Unequip and
        // the tooltip variable names.
        m_inventorySlots = new InventorySlot[m_inventoryGrid.transform.childCount];
        for(int i = 0; i < m_inventorySlots.Length; ++i)
        {
            m_inventorySlots[i] = m_inventoryGrid.transform.GetChild(i).GetComponent<InventorySlot>();
        }

        m_availableBotsPanel = m_panel.transform.FindChild("available-petbots_panel").GetComponent<UIPanel>();

        m_petBotsGrid1 = m_availableBotsPanel.transform.FindChild("petbots_grid_1").GetComponent<UIGrid>();
        m_petbotSelections1 = new PetbotSelection[m_petBotsGrid1.transform.childCount];
        for(int i = 0; i < m_petbotSelections1.Length; ++i)
        {
            m_petbotSelections1[i] = m_petBotsGrid1.transform.GetChild(i).GetComponent<PetbotSelection>();
        }

        m_petBotsGrid2 = m_availableBotsPanel.transform.FindChild("petbots_grid_2").GetComponent<UIGrid>();
        m_petbotSelections2 = new PetbotSelection[m_petBotsGrid2.transform.childCount];
        for(int i = 0; i < m_petbotSelections2.Length; ++i)
        {
            m_petbotSelections2[i] = m_petBotsGrid2.transform.GetChild(i).GetComponent<PetbotSelection>();
        }

        m_profileHeader = transform.FindChild("header_widget").GetComponent<ProfilePanelHeader>();
    }

    private void InitializeInventorySlots()
    {
        for(int i = 0; i < m_inventorySlots.Length; ++i)
        {
            m_inventorySlots[i].Initialize(this);
        }
    }

    private void InitializePetbotSelections()
    {
        for(int i = 0; i < m_petbotSelections1.Length; ++i)
        {
            // Child i of grid 1 receives ID i of list 1, and the same holds for grid 2.
            m_petbotSelections1[i].Initialize(m_petBotSelectionIDs1[i], this, m_stateProvider, m_infoProvider);
        }

        for(int i = 0; i < m_petbotSelections2.Length; ++i)
        {
            m_petbotSelections2[i].Initialize(m_petBotSelectionIDs2[i], this, m_stateProvider, m_infoProvider);
        }
    }
    #endregion


    #region State Helper Methods
    /// <summary>
    /// Refreshes every selection in both grids and then runs the guided flow action for this panel
    /// opening.
    /// </summary>
    public void SetupState()
    {
        for(int i = 0; i < m_petbotSelections1.Length; ++i)
        {
            m_petbotSelections1[i].SetupState();
        }

        for(int i = 0; i < m_petbotSelections2.Length; ++i)
        {
            m_petbotSelections2[i].SetupState();
        }

        Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotPanelOpened().Execute();
    }
    #endregion


    #region Profile Data Helper Methods
    private void InitializeProfileHeader(int _level, int _xp)
    {
        m_profileHeader.Initialize(_level, _xp, null);
    }
    #endregion


    #region Perk Inventory Helper Methods
    public void SetupInventory()
    {
        // Builds a per-slot plan first, then applies it. For example, with MaxSlots 5,
        // AvailableSlots 3 and two active perks, the plan is [perk0, perk1, "[free]", "[locked]",
        // "[locked]"]. Active perks are checked first, so a perk is shown even at an index at or
        // beyond AvailableSlots.
        IList<string> equippedPerks = new List<string>();
        IPerkInventory perkInventory = Application.ServicesByType.GetService<IPerkInventory>();
        IPerkInventorySlotProvider perkInventorySlots = Application.ServicesByType.GetService<IPerkInventorySlotProvider>();
        IPerkStateProvider perkStateProvider = m_stateProvider;
        IList<string> activePerks = perkInventory.ActivePerks;
        // MaxSlots must not exceed the number of slot children, because the plan index is used
        // directly into m_inventorySlots.
        for(int i = 0; i < perkInventorySlots.MaxSlots; ++i)
        {
            if(i < activePerks.Count)
            {
                string perkID = activePerks[i];
                equippedPerks.Add(perkID);
            }
            else if(i < perkInventorySlots.AvailableSlots)
            {
                equippedPerks.Add("[free]");
            }
            else
            {
                equippedPerks.Add("[locked]");
            }
        }

        // Locked and equipped slots are set without animation. Free slots go through
        // UnlockInventorySlot, which animates only the first time a slot is seen free.
        for(int i = 0; i < equippedPerks.Count; ++i)
        {
            if(equippedPerks[i] == "[free]")
            {
                UnlockInventorySlot(i);
            }
            else if(equippedPerks[i] == "[locked]")
            {
                Lock(i, false);
            }
            else
            {
                Equip(equippedPerks[i], i, false);
            }
        }
    }

    private void UpdateSlotTooltip(int _slotIndex, string _state)
    {
        // Set slot specific TooltipMgr variables to set the correct tooltip
        TooltipMgr.Instance.SetVar(string.Format("inventory_slot_{0}_state", _slotIndex), _state);
    }

    private void UnlockInventorySlotAnimated(int _index)
    {
        // An animated unlock is an animated Unequip, which puts the slot into its unlocked, empty
        // state through SetUnlock.
        Unequip(_index, true);
    }

    private void UnlockInventorySlot(int _index)
    {
        StorageFlagHelper flagHelper = Application.ServicesByType.GetService<StorageFlagHelper>();
        // The flag key is per slot index, for example "inventory_2_unlocked". Because it is
        // recorded on first sight, the unlock animation plays once per slot, and later calls just
        // unequip without animation.
        string equipState = string.Format("inventory_{0}_unlocked", _index);
        if(!flagHelper.CheckExists(equipState))
        {
            flagHelper.RecordFlag(equipState);
            UnlockInventorySlotAnimated(_index);
        }
        else
        {
            Unequip(_index, false);
        }

        // Set slot specific TooltipMgr variables to set the correct tooltip
        UpdateSlotTooltip(_index, "empty");
    }

    public void Equip(string _perkID, int _slotIndex, bool _animated = false)
    {
        m_inventorySlots[_slotIndex].Equip(_perkID, _animated);

        // Set slot specific TooltipMgr variables to set the correct tooltip
        UpdateSlotTooltip(_slotIndex, "occupied");
    }

    public void Unequip(int _slotIndex, bool _animated = false)
    {
        m_inventorySlots[_slotIndex].SetUnlock(_animated);

        // Set slot specific TooltipMgr variables to set the correct tooltip
        UpdateSlotTooltip(_slotIndex, "empty");
    }

    public void Lock(int _slotIndex, bool _animated)
    {
        m_inventorySlots[_slotIndex].SetLock(_animated);

        // Set slot specific TooltipMgr variables to set the correct tooltip
        UpdateSlotTooltip(_slotIndex, "locked");
    }
    #endregion


    #region External Event Handler Methods
    /// <summary>
    /// Runs when a perk's info view closes. If the inventory no longer has the perk but a slot
    /// shows it equipped, that slot is freed with animation and an unequip event is logged. If the
    /// perk is owned but no slot shows it, it goes into the first unlocked slot and an equip event
    /// is logged. In the other two cases no slot changes, but the selection and header are still
    /// refreshed.
    /// </summary>
    public void OnInfoClose(string _perkID)
    {
        PetbotSelection petbotSelection = GetPetbotSelectionByPerkID(_perkID);
        bool hasPerk = m_perkInventory.HasPerk(_perkID);
        int slotIndex = PerkSlotIndex(_perkID);
        if(!hasPerk && slotIndex >= 0)
        {
			UnlockInventorySlotAnimated(slotIndex);
            ZENLALIAAnalytics.instance.PetbotUnequipped(_perkID, Application.ServicesByType.GetService<IPerkStateProvider>().GetOwnedPerkRank(_perkID), "PetbotInfoPanel");
        }
        else if(hasPerk && slotIndex < 0)
        {
            AddToInventorySlot(_perkID);
            ZENLALIAAnalytics.instance.PetbotEquipped(_perkID, Application.ServicesByType.GetService<IPerkStateProvider>().GetOwnedPerkRank(_perkID), "PetbotInfoPanel");
        }

        // This is null when the ID belongs to neither grid, and in that case no selection refresh
        // happens.
        if(petbotSelection != null)
        {
            petbotSelection.SetupState();
        }

        // Update perk points roller
        m_profileHeader.RefreshPerkPointsRoller();
    }
    #endregion


    #region Local Helper Methods
    private void AddToInventorySlot(string _perkID)
    {
        int slotIndex = FirstAvailableSlot();
        // FirstAvailableSlot returns -1 when no slot is unlocked, and then nothing is equipped.
        if(slotIndex >= 0 && slotIndex < m_inventorySlots.Length)
        {
            Equip(_perkID, slotIndex, true);
        }
    }

    /// <summary>
    /// Only slots in the Equipped state count, so a locked or unlocked slot that still carries an
    /// old PerkID is ignored. The first match wins, and -1 means not shown.
    /// </summary>
    private int PerkSlotIndex(string _perkID)
    {
        int index = -1;
        for(int i = 0; i < m_inventorySlots.Length; ++i)
        {
            if(m_inventorySlots[i].CurrentState == InventorySlot.State.Equipped &&
                    m_inventorySlots[i].PerkID.Equals(_perkID))
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Returns the first slot in the Unlocked state, meaning empty and usable; locked slots are
    /// skipped. It returns -1 when there is none.
    /// </summary>
    private int FirstAvailableSlot()
    {
        int index = -1;
        for(int i = 0; i < m_inventorySlots.Length; ++i)
        {
            if(m_inventorySlots[i].CurrentState == InventorySlot.State.Unlocked)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Searches grid 1 first and grid 2 only if grid 1 has no match, returning the first selection
    /// whose PerkID equals the given ID, or null.
    /// </summary>
    private PetbotSelection GetPetbotSelectionByPerkID(string _perkID)
    {
        PetbotSelection petbotSelection = null;
        for(int i = 0; i < m_petbotSelections1.Length; ++i)
        {
            if(m_petbotSelections1[i].PerkID.Equals(_perkID))
            {
                petbotSelection = m_petbotSelections1[i];
                break;
            }
        }

        if(petbotSelection == null)
        {
            for(int i = 0; i < m_petbotSelections2.Length; ++i)
            {
                if(m_petbotSelections2[i].PerkID.Equals(_perkID))
                {
                    petbotSelection = m_petbotSelections2[i];
                    break;
                }
            }
        }

        return petbotSelection;
    }
    #endregion
}
