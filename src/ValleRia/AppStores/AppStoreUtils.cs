/*
 * Turns a product's price into a float, preferring the numeric Price and falling back to the
 * digits found in the localized price string.
 */
using System;
using System.Globalization;

namespace ValleRia.AppStores
{
  public static class AppStoreUtils
  {
    public static float ExtractPrice(Product _product, bool _abortAtFirstNonDigit) {
      if (_product == null) {
        return 0f;
      }

      float nativePrice = _product.Price;

      // A Price of zero or below is treated as absent.
      if (nativePrice > 0f) {
        return nativePrice;
      }

      return ExtractPrice(_product.LocalizedPrice, _abortAtFirstNonDigit);
    }

    /// <summary>
    /// Only digits are kept and separators are dropped. For "$1.99" this gives 199.0 when not
    /// aborting, and 1.0 when aborting at the first non-digit after the first digit.
    /// </summary>
    public static float ExtractPrice(string _str, bool _abortAtFirstNonDigit) {
      string priceString = string.Empty;
      bool started = false;

      foreach (char c in _str) {
        if (char.IsDigit(c)) {
          if (!started) {
            started = true;
          }

          priceString += c;
        } else if (started) {
          if (_abortAtFirstNonDigit) {
            break;
          } else {
            continue;
          }
        }
      }

      return Convert.ToSingle(String.Format("{0}.0", priceString), CultureInfo.InvariantCulture);
    }
  }
}
