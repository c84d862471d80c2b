/*
 * Reads slot counts from the game service. MaxSlots comes from a runtime environment variable that
 * defaults to "1", and AvailableSlots comes from the perk_inventory_slots resource count.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Core;
  using System;

  public class LumBasedPerkInventorySlotProvider : IPerkInventorySlotProvider, IPerkInventoryCurrentSlotProvider, IPerkInventoryMaxSlotsProvider
  {
    public LumBasedPerkInventorySlotProvider()
    {
    }

    public int MaxSlots
    {
      get
      {
        // Convert.ToInt32 throws if the variable holds text that is not an integer.
        return Convert.ToInt32(Luminus.Instance.GetRuntimeEnvironmentVar(MAX_SLOTS_VAR, "1"));
      }
    }

    public int AvailableSlots
    {
      get
      {
        int currentSlots = Luminus.Instance.GetResourceCount("perk_inventory_slots");
        // A negative count is reported as 0.
        if (currentSlots < 0)
        {
          currentSlots = 0;
        }
        return currentSlots;
      }
    }
    private const string MAX_SLOTS_VAR = "new_perk_inventory_max_slots";
  }
}
