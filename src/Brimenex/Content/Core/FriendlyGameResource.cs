using System;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.ExpiringAccess;
using Brimenex.Resources;

namespace Brimenex.Content.Core
{
	/// <summary>
	/// A game resource with plain accessors for what its contexts and metadata say: the virtual cost,
	/// worth and requirements, the IAP id, whether it is visible, its expiring accesses. Every other
	/// member is the wrapped resource's own.
	/// </summary>
	public class FriendlyGameResource : GameResource
	{
		private GameResource m_resource;

		public FriendlyGameResource(GameResource _resource) : base(_resource.Name, _resource.Version)
		{
			m_resource = _resource;
		}

		/// <summary>
		/// The resource of the shared Luminus instance with this id, or null when there is none.
		/// </summary>
		public static FriendlyGameResource GetFriendlyOrNull(string _resourceID)
		{
			GameResource resource = Luminus.Instance.GetResource(_resourceID);
			return (resource != null) ? new FriendlyGameResource(resource) : null;
		}

		#region The wrapped resource
		public override void AddTrait(ResourceTrait _trait) { m_resource.AddTrait(_trait); }
		public override void AddContext(AbstractResourceContextInfo _contextInfo) { m_resource.AddContext(_contextInfo); }
		public override void AddMetaDataInfo(string _id, object _metaInfo) { m_resource.AddMetaDataInfo(_id, _metaInfo); }
		public override string Name { get { return m_resource.Name; } }
		public override int Version { get { return m_resource.Version; } }
		public override DateTime DateModified { get { return m_resource.DateModified; } set { m_resource.DateModified = value; } }
		public override DateTime DateCreated { get { return m_resource.DateCreated; } set { m_resource.DateCreated = value; } }
		public override DateTime DateAvailable { get { return m_resource.DateAvailable; } set { m_resource.DateAvailable = value; } }
		public override ResourceContext GetContextFull() { return m_resource.GetContextFull(); }
		public override AbstractResourceContextInfo GetContext(string _trait) { return m_resource.GetContext(_trait); }
		public override T GetContext<T>(string _trait) { return m_resource.GetContext<T>(_trait); }
		public override bool HasContext(string _trait) { return m_resource.HasContext(_trait); }
		public override List<ResourceTrait> AllTraits { get { return m_resource.AllTraits; } }
		public override bool HasTrait(string _name) { return m_resource.HasTrait(_name); }
		public override bool HasTrait(ResourceTrait _trait) { return m_resource.HasTrait(_trait); }
		public override bool HasAllTraits(IEnumerable<string> _traits) { return m_resource.HasAllTraits(_traits); }
		public override bool HasAllTraits(IEnumerable<ResourceTrait> _traits) { return m_resource.HasAllTraits(_traits); }
		public override bool HasAnyOfTraits(IEnumerable<string> _traits) { return m_resource.HasAnyOfTraits(_traits); }
		public override bool HasAnyOfTraits(IEnumerable<ResourceTrait> _traits) { return m_resource.HasAnyOfTraits(_traits); }
		public override bool HasSameNameAs(IResource _resource) { return m_resource.HasSameNameAs(_resource); }
		public override object GetMeta(string _metaID) { return m_resource.GetMeta(_metaID); }
		public override bool HasMeta(string _metaID) { return m_resource.HasMeta(_metaID); }
		public override string ToString() { return m_resource.ToString(); }
		#endregion

		/// <summary>
		/// Bought with an in-app purchase.
		/// </summary>
		public bool RequiresRealMoney()
		{
			return HasTrait(ContextConsts.kTraitIAP);
		}

		/// <summary>
		/// Bought with other resources.
		/// </summary>
		public bool RequiresVirtualCurrency()
		{
			return HasTrait(ContextConsts.kTraitBuyable);
		}

		/// <summary>
		/// The resources that buying it costs (empty when it is not buyable).
		/// </summary>
		public ResourceCollection VirtualCost
		{
			get {
				BuyableContext buyable = GetContext<BuyableContext>(ContextConsts.kTraitBuyable);
				return (buyable != null) ? buyable.Cost : new ResourceCollection();
			}
		}

		/// <summary>
		/// The resources it gives: from its buyable, IAP or valuable context, in that order.
		/// </summary>
		public ResourceCollection VirtualWorth
		{
			get {
				BuyableContext buyable = GetContext<BuyableContext>(ContextConsts.kTraitBuyable);
				if (buyable != null) {
					return buyable.Worth;
				}
				IAPContext iap = GetContext<IAPContext>(ContextConsts.kTraitIAP);
				if (iap != null) {
					return iap.Worth;
				}
				ValuableContext valuable = GetContext<ValuableContext>(ContextConsts.kTraitValuable);
				return (valuable != null) ? valuable.Worth : new ResourceCollection();
			}
		}

		/// <summary>
		/// The resources the user must own to get it: from its buyable, IAP or valuable context.
		/// </summary>
		public ResourceCollection VirtualRequirements
		{
			get {
				BuyableContext buyable = GetContext<BuyableContext>(ContextConsts.kTraitBuyable);
				if (buyable != null) {
					return buyable.Requirements;
				}
				IAPContext iap = GetContext<IAPContext>(ContextConsts.kTraitIAP);
				if (iap != null) {
					return iap.Requirements;
				}
				ValuableContext valuable = GetContext<ValuableContext>(ContextConsts.kTraitValuable);
				return (valuable != null) ? valuable.Requirements : new ResourceCollection();
			}
		}

		/// <summary>
		/// The store product id of its in-app purchase, or null when it has none.
		/// </summary>
		public string IAPID
		{
			get {
				IAPContext iap = GetContext<IAPContext>(ContextConsts.kTraitIAP);
				return (iap != null) ? iap.IapID : null;
			}
		}

		/// <summary>
		/// The "visible" metadata; a resource without it is visible.
		/// </summary>
		public bool Visible
		{
			get {
				object visible = GetMeta(MetaConsts.kMetaIDVisible);
				return (visible == null) || Convert.ToBoolean(visible);
			}
		}

		/// <summary>
		/// The accesses its expiring-access context grants, or null when it has none.
		/// </summary>
		public ExpiringAccessInfoCollection ExpiringAccessContent
		{
			get {
				ExpiringAccessContext expiring = GetContext<ExpiringAccessContext>(ContextConsts.kTraitExpiringAccess);
				return (expiring != null) ? expiring.AllInfo : null;
			}
		}
	}
}
