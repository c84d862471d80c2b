using ValleRia.Collections;
using System;
using System.Collections.Generic;

namespace ValleRia.PromoCampaigns {
	
	/// <summary>
	/// Abstract implementation for meta parameters container, for all types of promo campaign items.
	/// </summary>
	public class AbstractPromoMeta {

		/// <summary>
		/// Parameter key for the promotion type.
		/// </summary>
		public const string kPromoType = "promo_type";
		
		private PromoType m_type;
		private IDictionary<string, string> m_params;

		/// <summary>
		/// Constructor with no params.
		/// </summary>
		/// <param name="_type">The type of promo that this meta is for.</param>
		public AbstractPromoMeta(PromoType _type) : this(_type, new Dictionary<string, string>()) {}

		/// <summary>
		/// Constructor from dictionary.
		/// </summary>
		/// <param name="_params">A dictionary of meta parameters to initialize this with.</param>
		/// <param name="_type">The type of promo that this meta is for.</param>
		public AbstractPromoMeta(PromoType _type, IDictionary<string, string> _params) {
			m_type = _type;
			// The passed dictionary is kept by reference, so the promo_type write below also
			// changes the caller's dictionary.
			m_params = _params;
			// Always overwrites any promo_type already in the params, so the stored type matches
			// the constructor's type argument.
			SetParam(kPromoType, PromoUtils.GetPromoTypeName(_type));
		}

		/// <summary>
		/// Promo type getter.
		/// </summary>
		/// <value>The promotion type that this meta is for.</value>
		public PromoType PromotionType {
			get { return m_type; }
		}

		/// <summary>
		/// Sets the given parameter to the given value.
		/// </summary>
		/// <param name="_param">The key of the parameter.</param>
		/// <param name="_value">The value for the parameter.</param>
		public void SetParam(string _param, string _value) {
			m_params[_param] = _value;
		}

		/// <summary>
		/// Returns the parameter with the given key, of the given type, in the given format.
		/// The type must be one of {<b>string</b>, <b>int</b>, <b>float</b>}, parameter validity is not checked in this method.
		/// </summary>
		/// <param name="_id">The key of the parameter to return.</param>
		/// <param name="_fallback">The fallback value, if the parameter can't be retrieved.</param>
		/// <typeparam name="T">The type of the returned parameter.</typeparam>
		public T GetParam<T>(string _id, T _fallback) {
			string ret;
			// nothing for this key
			if(!m_params.TryGetValue(_id, out ret)) {
				return _fallback;
			}
			object value;
			if(typeof(T) == typeof(string)) {
				value = ret;
				return (T)value;
			}
			if(typeof(T) == typeof(int)) {
				// Convert.ToInt32 and ToSingle throw on text that is not a number and use the
				// current culture's number format; the fallback is only used for a missing key.
				value = Convert.ToInt32(ret);
				return (T)value;
			}
			if(typeof(T) == typeof(float)) {
				value = Convert.ToSingle(ret);
				return (T)value;
			}
			// Any other T ends up here, but only when the key exists; a missing key returns the
			// fallback for any type.
			throw new ArgumentException("Promo meta parameters only support string, int, and float value types.");
		}

		/// <summary>
		/// All params getter.
		/// </summary>
		/// <value>A dictionary with all the meta parameters this instance has.</value>
		public IDictionary<string, string> AllParams {
			// Returns a copy, so callers cannot change this meta's params through it.
			get { return new Dictionary<string, string>(m_params); }
		}

		public override string ToString() {
			return string.Format("[PromoMeta Params={0}]", m_params.Dump());
		}
	}
}
