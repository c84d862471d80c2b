/*
 * Event reporting the outcome of a purchase for a product, with the result kind, a success flag
 * and any store errors. Constructors that take no errors supply an empty list, and those that take
 * no success flag use NotAvailable.
 */
using System;
using ValleRia.Events;
using System.Collections.Generic;

namespace ValleRia.AppStores.Events
{
  public class PurchaseResult : Event
  {
    public enum Purchase
    {
      Success,
      Fail,
      Cancel,
      Restore,
      Defer
    }

    public enum SuccessType
    {
      NotAvailable,
      Success,
      Fail
    }

    public const string EVENT_ID = "PurchaseResult";

    public PurchaseResult(Product _product, Purchase _result)
      : this(_product, _result, new List<StoreError>()) {
    }

    public PurchaseResult(Product _product, Purchase _result, SuccessType _success)
      : this(_product, _result, _success, new List<StoreError>()) {
    }

    public PurchaseResult(Product _product, Purchase _result, IList<StoreError> _errors)
      : this(_product, _result, SuccessType.NotAvailable, _errors) {
    }

    public PurchaseResult(Product _product, Purchase _result, SuccessType _success, IList<StoreError> _errors) :
      base(EVENT_ID) {
      m_product = _product;
      m_result = _result;
      m_success = _success;
      m_errors = _errors;
    }

    public Product Product { get { return m_product; } }
    public Purchase Result { get { return m_result; } }
    /// <summary>
    /// Success and Fail results override the stored flag. For Cancel, Restore or Defer the flag
    /// given to the constructor is returned, so Restore with SuccessType.Fail reports Fail.
    /// </summary>
    public SuccessType Success {
      get {
        switch (m_result) {
          case Purchase.Success:
            return SuccessType.Success;
          case Purchase.Fail:
            return SuccessType.Fail;
          default:
            return m_success;
        }
      }
    }

    public IList<StoreError> Errors { get { return m_errors; } }

    public override string ToString() {
      // Errors is formatted with the list's own ToString, not item by item.
      return String.Format("[PurchaseResult: Product={0}, Result={1}, Success={2}, Errors={3}]", Product, Result, Success, Errors);
    }

    Product m_product;
    Purchase m_result;
    SuccessType m_success;
    IList<StoreError> m_errors;
  }
}
