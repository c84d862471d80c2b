using System;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Logging;
using ValleRia.Offers;

namespace ValleRia.PromoCampaigns {
	
	/// <summary>
	/// Factory for promo meta objects.
	/// </summary>
	public static class PromoMetaFactory {

		/// <summary>
		/// Creates the meta object based on the given dictionary.
		/// </summary>
		/// <returns>Returns the abstract object the was created, based on the <b>promo_type</b> parameter.</returns>
		/// <param name="_meta">Dictionary of meta parameters.</param>
		public static AbstractPromoMeta CreateMeta(Dictionary<string, string> _meta) {
			string typeID;
			// no type
			if(!_meta.TryGetValue(AbstractPromoMeta.kPromoType, out typeID)) {
				// Returns null rather than throwing, so callers must check the result.
				Logger.Error("Cannot create promo meta object, because the type is missing from the given params: " + _meta.Dump());
				return null;
			}
			// deduce type
			PromoType type;
			try {
				// The name is parsed case-insensitively, so "OFFER" and "offer" give the same
				// type.
				type = PromoUtils.GetPromoTyBypeName(typeID);
			} catch(Exception) {
				Logger.Error("Cannot create promo meta object, because the type is invalid. Params: " + _meta.Dump());
				return null;
			}

			AbstractPromoMeta ret;
			switch(type) {
				case PromoType.Offer:
					// The same dictionary instance goes into the meta, which rewrites promo_type
					// with the lowercased name.
					ret = new OfferMeta(_meta);
					break;
				case PromoType.Event:
					ret = new PromoEventMeta(_meta);
					break;
				// Reached by enum values with no meta class here, including numeric strings that
				// Enum.Parse accepts.
				default:
					Logger.Error("Cannot create promo meta object, because the type is invalid. Params: " + _meta.Dump());
					return null;
			}
			return ret;
		}

		/// <summary>
		/// Same as <see cref="PromoMetaFactory.CreateMeta"/> but converts to the provided generic type.
		/// The type T <strong>must be</strong> a subclass of the <see cref="AbstractPromoMeta"/> class.
		/// </summary>
		/// <returns>The instance of type T if creation succeeded, <strong>null</strong> if there was no valid type in the meta, or cast was invalid.</returns>
		/// <param name="_meta">Dictionary of meta parameters.</param>
		/// <typeparam name="T">The expected type of meta. MUST be an implementation of <see cref="AbstractPromoMeta"/>.</typeparam>
		public static T CreateMeta<T>(Dictionary<string, string> _meta) where T : AbstractPromoMeta {
			// The "as" cast gives null both for a failed creation and for a meta of another type.
			return CreateMeta(_meta) as T;
		}
	}
}
