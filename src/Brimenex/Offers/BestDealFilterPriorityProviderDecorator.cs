/*
 * Wraps an offer priority provider and keeps only the offers that are the best deal for their
 * original item, in the wrapped provider's order.
 */
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Offers;
using ValleRia.Logging;
using ValleRia.Core;

namespace Brimenex.Offers
{
  public class BestDealFilterPriorityProviderDecorator : IOfferPriorityProvider
  {
    
    IOfferPriorityProvider m_provider;
    
    public BestDealFilterPriorityProviderDecorator (IOfferPriorityProvider _provider) 
    {
      m_provider = _provider;
    }
    
    public IList<Offer> ActiveOffersByPriority 
    {
      get
      {
	List<Offer> filtered = new List<Offer>();
	IList<Offer> allOffers = m_provider.ActiveOffersByPriority;
	  
	// Each check scans the full list again. Of two offers on one item with relative discounts of
	// 10 and 25, only the 25 one is kept.
	foreach (Offer curBest in allOffers)
	{
	  if (OfferUtils.IsBestDeal(curBest, allOffers))
	  {
	    filtered.Add (curBest);
	  }
	}
	return filtered;
      }
    }
    
    public Offer FirstOffer 
    {
      get {
	IList<Offer> offers = ActiveOffersByPriority;
	if (offers.Count > 0)
	{
	  return offers[0];
	} else
	{
	  return null;
	}
      }
      
    }
  }
}
