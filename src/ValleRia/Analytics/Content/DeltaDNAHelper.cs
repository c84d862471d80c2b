using System;
using System.Collections.Generic;
using System.Linq;
using DeltaDNA;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia.AppStores;
using ValleRia.Utils.String;

namespace ValleRia.Analytics.Content
{
    /// <summary>
    /// Helps to initialize analytics. DeltaDNAHelper.Initialize() should be called only once on app start with an IDeltaDNAProductCreator creator instance.
    /// </summary>
    public static class DeltaDNAHelper
    {
        /// <summary>
        /// This stays null until Initialize is called. Until then, ConvertResources and the reward
        /// node methods throw.
        /// </summary>
        private static IDeltaDNAProductCreator productCreator;

        public static void Initialize(IDeltaDNAProductCreator _creator)
        {
            productCreator = _creator;
        }

        // for Product costs
        public static IList<IStatefulResource> GetIAPCostResources(ValleRia.AppStores.Product _cost)
        {
            // The price becomes a single real-currency resource, named by the uppercase currency
            // code and counted in cents.
            return GetIAPCostAsResource(_cost).AsList();
        }

        // for Product rewards
        public static IList<IStatefulResource> GetIAPWorthResources(FriendlyGameResource _resource)
        {
            // The purchased resource itself is replaced by a placeholder with count 1. The rest of
            // its virtual worth is kept as it is.
            return ReplaceIAPResourceWithFakeItem(_resource.VirtualWorth, _resource.Name);
        }


        // for Lumethods resources
        public static IList<IStatefulResource> GetStatefulResources(IList<ResourceSnip> _resources, string _exludedID = null)
        {
            // The list is copied first, so removing the excluded entry never changes the caller's
            // list.
            var resources = _resources.ToList();

            // exclude specific key resources (e.g. currencies)
            if (_exludedID != null && resources.Count > 1)
                resources
                    .Remove(resources.Find((item) => item.Name == _exludedID));

            return resources.ConvertAll<IStatefulResource>((item) => new StatefulResource(item));
        }

        // for ResourceCollections
        public static IList<IStatefulResource> GetStatefulResources(ResourceCollection _collection, string _exludedID = null)
        {
            return GetStatefulResources(_collection.AllResources(), _exludedID);
        }

        // use this when it's not allowed to send any Resources
        public static IList<IStatefulResource> EmptyStatefulResources
        {
            get { return new List<IStatefulResource>(); }
        }

        /// <summary>
        /// Turns PascalCase into upper snake case, for example "GrindCurrency" becomes
        /// "GRIND_CURRENCY".
        /// </summary>
        public static string ConvertStringEnum(string _str)
        {
            return _str.PascalCaseToSeparated("_").ToUpperInvariant();
        }

        // for ResourceCollections r3369
        public static Dictionary<string, object> GetRewardNode(ResourceCollection _collection, string _rewardName)
        {
            return GetRewardNode(_collection.AllResources(), _rewardName);
        }

        // for ResourceSnips r3369
        public static Dictionary<string, object> GetRewardNode(ResourceSnip _snip, string _rewardName)
        {
            return GetRewardNode(new List<ResourceSnip>() { _snip }, _rewardName);
        }

        /// <summary>
        /// Builds the reward part of event parameters: the converted products under rewardProducts
        /// and the given name under rewardName. No resource is excluded.
        /// </summary>
        private static Dictionary<string, object> GetRewardNode(List<ResourceSnip> _resources, string _rewardName)
        {
            return new Dictionary<string, object>()
            {
                {DeltaDNAConsts.Param_rewardProducts, ConvertResources(GetStatefulResources(_resources))},
                {DeltaDNAConsts.Param_rewardName, _rewardName},
            };
        }

        /// <summary>
        /// Throws if Initialize has not been called. The conversion is done by the creator that was
        /// registered there.
        /// </summary>
        public static DeltaDNA.Product ConvertResources(IList<IStatefulResource> _resources)
        {
            if (productCreator == null)
                throw new Exception("You must initialize DeltaDNAHelper before using it.");

            return productCreator.ParseResources(_resources); 
        }

        #region Private Helpers
        private static IStatefulResource GetIAPCostAsResource(ValleRia.AppStores.Product _cost)
        {
            // For a price of 4.99 in "usd", this gives a resource named "USD" with a count of 499.
            var resourceName = _cost.CurrencyCode.ToUpperInvariant();

            // Creates a fake real-currency Lum Resource
            var faceItem = new GameResource(
                resourceName, 
                0,
                new List<ResourceTrait>() { new ResourceTrait(DeltaDNAConsts.REAL_CURRENCY)},
                new ResourceContext(),
                new ResourceMetaCollection(), 
                DateTime.Now, 
                DateTime.Now, 
                DateTime.Now);

            // Gets the ResourceSNIP
            var fakeSnip = new ResourceSnip(resourceName, ConvertPriceToCents(_cost.Price));

            // Combines Snip with the Resource into StatefulResource object
            return new StatefulResource(fakeSnip, faceItem);
        }

        private static IList<IStatefulResource> ReplaceIAPResourceWithFakeItem(ResourceCollection _collection, string _iapResourceID)
        {
            // Every entry named _iapResourceID is dropped, and then one placeholder with that name
            // and a count of 1 is added at the end.
            var items = _collection.AllResources().Where((item) => item.Name != _iapResourceID)
                .ToList()
                .ConvertAll<IStatefulResource>((item) => new StatefulResource(item));

            items.Add(new StatefulResource(new ResourceSnip(_iapResourceID, 1), new GameResource(_iapResourceID, 0)));
            return items;
        }

        private static int ConvertPriceToCents(float _price)
        {
            // The value is rounded to the nearest cent, so float error does not lose a cent. A price
            // of 0.29f becomes 29. Very large prices overflow int.
            return (int)Math.Round(_price * 100);
        }
        #endregion
    }
}
