/*
 * Keeps the active perk ids as one comma-separated game metric and reports through
 * DispatchUpdateComplete whether each change went through. Every read parses the metric afresh, so
 * AddPerk and RemovePerk edit a copy, and SaveState writes the whole list back. SaveState reports
 * success on the next MetricsUpdated event or failure after five seconds. It cancels any earlier
 * timer first, so only the latest request's timer runs.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Core;
  using Brimenex.Events.Public;
  using ValleRia.Events;
  using ValleRia.Logging;
  using ValleRia.Tick;
  using ValleRia.Utils;
  using ValleRia.Utils.String;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class LumBasedPerkInventory : AbstractPerkInventory
  {
    public LumBasedPerkInventory(IPerkInventoryCurrentSlotProvider _slotProvider)
      : base(_slotProvider)
    {
    }
    public override bool AddPerk(string _perkID)
    {
      IList<string> activePerks = ActivePerks;
      // With 3 total slots and 2 active ids, 3 - 2 = 1 slot is free, so the id is appended and
      // saved. With 3 active ids the add fails at once and reports false without writing anything.
      if (TotalSlots - activePerks.Count > 0)
      {
        activePerks.Add(_perkID);
        SaveState(activePerks);
        return true;
      }
      DispatchUpdateComplete(false);
      return false;
    }
    public override bool RemovePerk(string _perkID)
    {
      IList<string> activePerks = ActivePerks;
      // The list is saved even when the id was not present, so a completion report still follows.
      bool isRemoved = activePerks.Remove(_perkID);
      SaveState(activePerks);
      return isRemoved;
    }
    public override IList<string> ActivePerks
    {
      get
      {
        string activePerks = Luminus.Instance.GameMetricsMgr.GetMetric<string>(ACTIVE_PERKS_METRIC, string.Empty);
        // An absent or empty metric gives an empty list, because empty entries are dropped.
        return StringUtils.Split(activePerks, ",", StringSplitOptions.RemoveEmptyEntries).ToList();
      }
    }
    private void SaveState(IList<string> _activePerks)
    {
      string serialized = string.Join(",", _activePerks.ToArray());
      Logger.Info("Request for updating perk inventory to: " + serialized, null);
      CancelTimeout();
      EventReceiver<MetricsUpdated>.ListenOnce(Luminus.Instance, ev =>
      {
        CancelTimeout();
        DispatchUpdateComplete(true);
      });
      // The timer is set before the write is requested, so an update that never confirms is
      // reported as false after five seconds.
      m_timeout = TickHelper.SetTimeout(TimeSpan.FromSeconds(5), _f => OnTimeout());
      ZENLALIALumHelper.Instance.UpdateMetric(Brimenex.GameMetrics.MetricModifyAction.REPLACE, ACTIVE_PERKS_METRIC, serialized);
    }
    private void CancelTimeout()
    {
      TickHelper.RemoveReceiver(m_timeout);
    }
    private void OnTimeout()
    {
      DispatchUpdateComplete(false);
    }
    private TickReceiver m_timeout;
    public const string ACTIVE_PERKS_METRIC = "perk_inventory";
  }
}
