using System;
using ValleRia.PromoCampaigns;
using ValleRia.Utils.Date;
using ValleRia.Utils.Time;

namespace ValleRia.Offers {

	/// <summary>
	/// Collection of utilities related to offers.
	/// </summary>
	public static class OfferUtils {
		
		private static string PARAM_DELIMITER = "‡‡";
		private static string PAIR_DELIMITER = "||";

		/// <summary>
		/// Returns the name of the given DiscountType enum value.
		/// </summary>
		/// <param name="_type">The enum value.</param>
		/// <returns>The name of the enum value, lowercased for convenience.</returns>
		public static string GetDiscountType(DiscountType _type) {
			// Lowercased so the name matches the case-insensitive parse in the string overload,
			// e.g. a value named Virtual becomes "virtual" and parses back.
			return _type.ToString().ToLowerInvariant();
		}

		/// <summary>
		/// Returns the enum value corresponding to the given name
		/// </summary>
		/// <param name="_type">The name of the discount type.</param>
		/// <returns>The corresponding enum value.</returns>
		public static DiscountType GetDiscountType(string _type) {
			// Case-insensitive parse; throws for null or unknown names instead of returning a
			// default.
			return (DiscountType)Enum.Parse(typeof(DiscountType), _type, true);
		}
		
		/// <summary>
		/// Returns the TimeSpan left until the given time expiring item will expire, but only taking into account the time since the game was last accessed, as given by the passed provider.
		/// Same convention as DateTime.Subtract(): If the passed expiring item has a positive time until expiration, then a negative TimeSpan is returned. Else if the
		/// item is already expired, then the corresponding positive TimeSpan is returned.
		/// I.E. -1hr30m means half an hour until the offer really expires, but if offiert expired already, then 1hr30m is returned.
		/// </summary>
		/// <returns>The remaining time expressed as a TimeSpan, positive if the offer already expired, negative otherwise.</returns>
		/// <param name="_expiringItem">The time expiring item for which we want to figure the expiration.</param>
		/// <param name="_lastAccessProvider">The game last access provider.</param>
		/// <param name="_timeZero">The absolute UTC date from which to start.</param>
		public static TimeSpan TimeToExpiration(ITimeExpiringItem _expiringItem, ILastAccessProvider _lastAccessProvider, DateTime _timeZero) {
			// Passes a fixed 30-minute span to DateUtils along with the last-access provider and
			// start date.
			return DateUtils.TimeToExpiration(_expiringItem.ExpirationDate, _lastAccessProvider, _timeZero, TimeSpan.FromMinutes(30.0f));
		}
		
		/// <summary>
		/// Serialize the given offer meta.
		/// </summary>
		/// <param name="_meta">The meta to serialize.</param>
		/// <returns>The serialized data, or null, if something went wrong.</returns>
		public static string SerializeMeta(OfferMeta _meta) {
			return PromoUtils.SerializeMeta(_meta);
		}
		
		/// <summary>
		/// Unserializes the given serialized offer meta.
		/// </summary>
		/// <param name="_serialized">The serialized data to unserialize.</param>
		/// <returns>The unserialized meta.</returns>
		public static OfferMeta UnserializeMeta(string _serialized) {
			// Null from a failed unserialize goes straight to the factory, and a meta of another
			// promo type becomes null through the cast.
			var meta = PromoUtils.UnserializeMeta(_serialized);
			return PromoMetaFactory.CreateMeta<OfferMeta>(meta);
		}
	}
}
