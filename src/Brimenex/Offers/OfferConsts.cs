/*
 * Offer trait names, keys read from offer contexts, and a format string for building expiration
 * keys.
 */
namespace Brimenex.Offers
{
	public static class OfferConsts
	{
		public const string TRAIT_OFFER = "offer";
		public const string TRAIT_LIMITED_OFFER = "limited-offer";

		public const string CONTEXT_KEY_OFFER_ITEM_ID = "item_id";
		public const string CONTEXT_KEY_ASSOCIATED_ITEM_ID = "associated_item_id";
		public const string CONTEXT_KEY_DISCOUNT_TYPE = "discount_type";
		public const string CONTEXT_KEY_DURATION = "duration";
		public const string CONTEXT_KEY_EXP_DATE = "exp_date";

		/// <summary>
		/// A string.Format pattern, so an ID of item1 yields the key item1_exp.
		/// </summary>
		public const string EXPIRATION_DATE_KEY_FORMAT = "{0}_exp";
	}
}
