/*
 * Keeps a perk storage filled with perks built from every game resource that carries the perk
 * trait. It rebuilds the storage whenever a ResourcesUpdated event arrives. Each rebuild clears
 * the storage and feeds every resource to a fresh LumContextConverter, which groups all ranks of a
 * perk under one builder. One Perk is then added per builder. Reads are passed straight to the
 * storage.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Core;
  using Brimenex.Resources;
  using ValleRia.Collections;
  using ValleRia.Events;
  using ValleRia.Logging;
  using ValleRia.Utils;
  using System.Collections.Generic;

  public class LumAwarePerkInfoStorage : IPerkInfoProvider, IEventReceiver, IReadOnlyCollectionByStringID<Perk>, IReadOnlyCollectionByID<string, Perk>
  {
    public LumAwarePerkInfoStorage(IPerkInfoStorage _storage)
    {
      m_storage = _storage;
      // The storage is filled before the listener is registered, so it already holds perks when
      // the constructor returns.
      UpdatePerkInfo();
      LuminusDispatchProxy.Instance.AddListener(this);
    }
    private void UpdatePerkInfo()
    {
      // Clearing first drops perks whose resources are gone. A new converter is created on each
      // rebuild because a converter keeps the builders it has collected.
      m_storage.Clear();
      LumContextConverter converter = new LumContextConverter();
      List<GameResource> perkResources = Luminus.Instance.ResourceMgr.GetResourcesByTrait(kResourceTrait);
      foreach (GameResource perkResource in perkResources)
      {
        converter.ProcessPerkResource(perkResource);
      }
      foreach (PerkBuilder builder in converter.AllBuilders)
      {
        Perk perk = builder.Create();
        Logger.Debug("Created new perk: " + perk, null);
        m_storage.Add(perk.ID, perk);
      }
    }
    public Perk GetItem(string _id)
    {
      return m_storage.GetItem(_id);
    }
    public TClass GetItem<TClass>(string _id) where TClass : Perk
    {
      return GetItem(_id) as TClass;
    }
    public bool IsEmpty()
    {
      return m_storage.IsEmpty();
    }
    public IList<Perk> AllItems
    {
      get
      {
        return m_storage.AllItems;
      }
    }
    public IList<string> AllKeys
    {
      get
      {
        return m_storage.AllKeys;
      }
    }
    public void notify(Event _event)
    {
      if (_event.type == "ResourcesUpdated")
      {
        UpdatePerkInfo();
      }
    }
    private IPerkInfoStorage m_storage;
    private const string kResourceTrait = "perk";
  }
}
