/*
 * Works out which rank of a perk the user owns from the resources they hold. HasPerk is true for
 * rank 1 or higher, and AddPerk stores nothing.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Core;
  using ValleRia.Application;

  public class LumBasedPerkStateProvider : IPerkStateStorage, IPerkStateProvider
  {
    public LumBasedPerkStateProvider()
    {
    }
    public int GetOwnedPerkRank(string _perkID)
    {
      Perk perk = ServicesByType.GetService<IPerkInfoProvider>().GetItem(_perkID);
      if (perk == null)
      {
        return -1;
      }
      int unlockedRank = -1;
      if (Luminus.Instance.UserHasResource(_perkID))
      {
        unlockedRank = 1;
      }
      // The highest owned rank wins. Holding id and id_3 with 3 total ranks gives 3, holding only
      // the plain id gives 1, and an id unknown to the info provider gives -1.
      for (int rank = 1; rank <= perk.TotalRanks; ++rank)
      {
        if (Luminus.Instance.UserHasResource(PerkUtils.GetPerkNameByRank(_perkID, rank)))
        {
          unlockedRank = rank;
        }
      }
      return unlockedRank;
    }
    public bool HasPerk(string _perkID)
    {
      return GetOwnedPerkRank(_perkID) >= 1;
    }
    public void AddPerk(string _perkID, int _rank)
    {
    }
  }
}
