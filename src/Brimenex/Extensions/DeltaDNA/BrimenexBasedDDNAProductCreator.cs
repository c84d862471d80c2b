using System;
using System.Collections.Generic;
using Brimenex.Resources;
using Brimenex.Content.Core;
using Brimenex.Core;
using ValleRia.Logging;
using ValleRia.Analytics.Content;
using DeltaDNA;

namespace Brimenex.Extensions.DeltaDNA
{
    /// <summary>
    /// Creates a DDNA Product from a collection of IStatefulResources by examining the "traits" of each resource, obtained
    /// from Luminus.
    /// </summary>    
    public class BrimenexBasedDDNAProductCreator : IDeltaDNAProductCreator
    {
        /// <summary>
        /// Parses the list of IStatefulResources and returns a new DeltaDNA.Product
        /// </summary>
        public Product ParseResources(IList<IStatefulResource> _resources)
        {
            // An empty list gives an empty Product rather than null.
            Product product = new Product();
            foreach(IStatefulResource resource in _resources)
            {
                AddResourceToBuilder(resource, product);
            }

            return product;
        }

        /// <summary>
        /// Determines how to add the resource to the given builder based on its 'value', including virtual currency,
        /// if any, and any special traits that distinguish it as, say, real currency.
        /// </summary>
        private void AddResourceToBuilder(IStatefulResource _resource, Product _builder)
        {
            // Product types other than the three handled here add nothing to the product.
            switch (GetResourceProductType(_resource.Resource))
            {
                case DeltaDNAConsts.ProductType.VirtualCurrency:
                    _builder.AddVirtualCurrency(_resource.Name, GetCurrencyType(_resource.Resource), _resource.Count);
                    break;
                case DeltaDNAConsts.ProductType.RealCurrency:
                    _builder.SetRealCurrency(_resource.Name, _resource.Count);
                    break;
                case DeltaDNAConsts.ProductType.Item:
                    // Items are grouped using the shared DDNAConsts.ItemType categories so store
                    // reports and other analytics match.
                    _builder.AddItem(_resource.Name, ZENLALIA.DDNAConsts.ItemType( _resource.Resource ) , _resource.Count);
                    break;                              
            }
        }

        private DeltaDNAConsts.ProductType GetResourceProductType(GameResource _resource)
        {
            // "currency" is checked first, so a resource carrying both traits is reported as
            // virtual currency.
            if(_resource.HasTrait("currency"))
            {
                return DeltaDNAConsts.ProductType.VirtualCurrency;
            }
            else if(_resource.HasTrait("real-currency"))
            {
                return DeltaDNAConsts.ProductType.RealCurrency;
            }
            else
            {
                return DeltaDNAConsts.ProductType.Item;
            }
        }

        private DeltaDNAConsts.ProductType GetResourceProductType(IResource _resource)
        {
            // The type is read from the Luminus copy looked up by name, matching how ItemType
            // finds its traits.
            return this.GetResourceProductType(this.GetResource(_resource));
        }

        private string GetCurrencyType(IResource _resource)
        {
            // Any currency other than tokens is reported as grind.
            DeltaDNAConsts.VirtualCurrencyType currencyType = DeltaDNAConsts.VirtualCurrencyType.Grind;

            if (_resource.Name == "tokens")
            {
                currencyType = DeltaDNAConsts.VirtualCurrencyType.PremiumGrind;
            }
            else if(_resource.Name == "perk_points")
            {
                // perk points are grind, which is the default, and what we'll leave it set to.
                currencyType = DeltaDNAConsts.VirtualCurrencyType.Grind;
            }

            return DeltaDNAConsts.GetVirtualCurrencyTypeName(currencyType); 
        }

        private FriendlyGameResource GetResource( IResource _resource )
        {
            // get clean gameResource from dradatia
            return new FriendlyGameResource( Luminus.Instance.GetResource( _resource.Name ) );
        }
    }
}
