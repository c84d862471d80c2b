using Brimenex.Core;
using Brimenex.Resources;
using ValleRia.AppStores;
using System.Collections.Generic;

namespace Brimenex.Content.Core
{
    /// <summary>
    /// Provider that takes information about product ownership from the resources manager.
    /// </summary>
    public class ResourceBasedProductOwnershipProvider : IProductOwnershipProvider
    {
        public ResourceBasedProductOwnershipProvider()
        {
        }

        /// <summary>
        /// Resource based implementation of providing info about purchased IAPs.
        /// 
        /// Notes:
        /// Current limitations:
        /// 1) we expect non-consumable IAP products to act like resources that have the same name as their IAPID. 
        /// 2) if we want to receive information about a non-consumable product, we fetch the resource with the same ID as the IAPID and ask for its ownership.
        /// </summary>
        /// <param name="_productID"></param>
        /// <returns></returns>
        public bool UserHasProduct(string _productID)
        {
            // Only resources with the IAP trait are searched, and the first one whose IAPID
            // matches is used.
            FriendlyGameResource resource = GetResourceByIapProductID(_productID);
            if (resource == null)
            {
                return false;
            }

            // Consumable products always report false, even when the user holds the resource.
            return IsResourceNonConsumable(resource) && Luminus.Instance.UserHasResource(resource.Name);
        }

        private FriendlyGameResource GetResourceByIapProductID(string _productID)
        {
            List<GameResource> resources = Luminus.Instance.ResourceMgr.GetResourcesByTrait(ContextConsts.kTraitIAP);
            foreach (GameResource res in resources)
            {
                // A new wrapper is made for each IAP resource on every lookup, so each call scans
                // the full list.
                FriendlyGameResource friendly = new FriendlyGameResource(res);
                if (friendly.IAPID == _productID)
                {
                    return friendly;
                }
            }

            return null;
        }

        /// <summary>
        /// Without either trait a resource counts as non-consumable; an explicit non-consumable
        /// trait wins even when the consumable trait is also set.
        /// </summary>
        public bool IsResourceNonConsumable(FriendlyGameResource _resource)
        {
            return _resource.HasTrait(ContextConsts.kTraitNonConsumable) ||
                   !_resource.HasTrait(ContextConsts.kTraitConsumable);

        }
    }
}
