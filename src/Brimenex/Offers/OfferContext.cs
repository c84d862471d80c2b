/*
 * Context for an "offer" resource: the IDs of the original and associated items and the discount
 * type. A discount type given as a string is converted with ValleRia's OfferUtils.GetDiscountType.
 * Serialization writes the three values under "item_id", "associated_item_id" and "discount_type",
 * the keys ContextParserOffer reads.
 */
using System.Collections.Generic;



using ValleRia.Serialization;
using ValleRia.Offers;
using ValleRia.Logging;

using Brimenex.Core.Config;
using Brimenex.Resources;
using Brimenex.Servercomm.Json;

namespace Brimenex.Offers
{
  public class OfferContext : AbstractResourceContextInfo
  {
    string m_originalItemID;
    string m_associatedItemID;
    DiscountType m_discountType;

    /// <summary>
    /// Takes the discount type as a string and converts it before chaining to the enum constructor.
    /// </summary>
    public OfferContext (string _originalItemID, string _associatedItemID, string _discountType)
      : this (_originalItemID, _associatedItemID, ValleRia.Offers.OfferUtils.GetDiscountType (_discountType))
    {}

    public OfferContext (string _originalItemID, string _associatedItemID, DiscountType _discountType)
      : base ("offer")
    {
      m_originalItemID = _originalItemID;
      m_associatedItemID = _associatedItemID;
      m_discountType = _discountType;
    }

    public string OriginalItemID { get { return m_originalItemID; } }

    public string AssociatedItemID { get { return m_associatedItemID; } }

    public DiscountType DiscountType { get { return m_discountType; } }

    public override SerializationData GetSerializationData ()
    {
      var content = new Dictionary<string, object> (){ 
          { "item_id", m_originalItemID },
          { "associated_item_id", m_associatedItemID },
          { "discount_type", ValleRia.Offers.OfferUtils.GetDiscountType(m_discountType) }
        };
      
      return new SerializationData (content);
    }

    public override string ToString ()
    {
      return string.Format ("[LimitedOfferContext: OriginalItemID={0}, AssociatedItemID={1}, DiscountType={2}]", OriginalItemID, AssociatedItemID, DiscountType);
    }

  }
}
