/*
 * Event carrying the products from a product information request; the list is copied, so later
 * changes to the caller's list do not show here.
 */
using System.Collections.Generic;
using ValleRia.Events;

namespace ValleRia.AppStores.Events
{
  public class ProductInformation : Event
  {
    public const string EVENT_ID = "ProductInformation";

    public ProductInformation(IList<Product> _products) : base(EVENT_ID) {
      m_products = new List<Product>(_products);
    }

    public List<Product> Products { get { return m_products; } }

    private List<Product> m_products;
  }
}
