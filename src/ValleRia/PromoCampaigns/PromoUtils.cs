using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Collections;
using ValleRia.Logging;
using ValleRia.Utils.String;

namespace ValleRia.PromoCampaigns {

	/// <summary>
	/// Collection of utility methods for general promo campaigns stuff.
	/// </summary>
	public static class PromoUtils {

		private const string PARAM_DELIMITER = "‡‡";
		private const string PAIR_DELIMITER = "||";

		/// <summary>
		/// Deduce the Promo Campaign item type from the given meta params.
		/// </summary>
		/// <returns>The promo type.</returns>
		/// <param name="_meta">The meta params.</param>
		/// <exception cref="ArgumentException">Thrown if the type cannot be deducted from the meta.</exception>
		public static PromoType FindPromoType(IDictionary<string, string> _meta) {
			string type;
			if(!_meta.TryGetValue(AbstractPromoMeta.kPromoType, out type)) {
				Logger.Error("Cannot deduce promo type, because it is missing from the given params: " + _meta.Dump());
				throw new ArgumentException("Cannot deduce promo type, because it is missing from the given params");
			}
			try {
				return GetPromoTyBypeName(type);
			} catch(Exception) {
				Logger.Error("Cannot deduce promo type, because the type string is invalid. Params: " + _meta.Dump());
				throw new ArgumentException("Cannot deduce promo type, because the type string is invalid");
			}
		}

		/// <summary>
		/// Returns the name of the given PromoType enum value.
		/// </summary>
		/// <param name="_type">The enum value.</param>
		/// <returns>The name of the enum value, lowercased for convenience.</returns>
		public static string GetPromoTypeName(PromoType _type) {
			return _type.ToString().ToLowerInvariant();
		}

		/// <summary>
		/// Returns the enum value corresponding to the given name
		/// </summary>
		/// <param name="_name">The name of the promo type.</param>
		/// <returns>The corresponding enum value.</returns>
		public static PromoType GetPromoTyBypeName(string _name) {
			try {
				// Also accepts numeric strings such as "0", which parse to a value even when no
				// member has that number.
				return (PromoType)Enum.Parse(typeof(PromoType), _name, true);
			} catch(Exception) {
				throw new ArgumentException("Invalid name '" + _name + "' for PromoType enum. Cannot parse.");
			}
		}

		/// <summary>
		/// Serialize the given promo meta object.
		/// </summary>
		/// <param name="_meta">The meta to serialize.</param>
		/// <returns>The serialized string, or null if anything went wrong.</returns>
		public static string SerializeMeta(AbstractPromoMeta _meta) {
			try {
				// Keys or values that contain "‡‡" or "||" would not split back into the same
				// pairs.
				return string.Join(PARAM_DELIMITER, _meta.AllParams.ToDictionary(item => item.Key, item => item.Value).ToList().ConvertAll(item => item.Key + PAIR_DELIMITER + item.Value).ToArray());
			} catch(Exception e) {
				Logger.Error("Error while serializing promo meta: " + _meta + ". Will return null. Error=" + e);
				return null;
			}
		}

		/// <summary>
		/// Unserializes the given serialized promo meta.
		/// </summary>
		/// <param name="_serialized">The serialized data to unserialize.</param>
		/// <returns>The unserialized dictionary, or null if anything went wrong.</returns>
		public static Dictionary<string, string> UnserializeMeta(string _serialized) {
			try {
				// Empty entries are removed, so an empty input gives an empty dictionary rather
				// than null.
				return StringUtils.Split(_serialized, PARAM_DELIMITER, PAIR_DELIMITER, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(item => {
					var a = item.ToList();
					// An entry without a pair delimiter throws on a[1], and a repeated key throws
					// in ToDictionary; both are caught and give null.
					return new KeyValuePair<string, string>(a[0], a[1]);
				}).ToDictionary(item => item.Key, item => item.Value);
			} catch(Exception e) {
				Logger.Error("Error while unserializing promo meta: '" + _serialized + "'. Will return null. Error=" + e);
				return null;
			}
		}
	}
}
