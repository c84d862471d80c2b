namespace ValleRia.Network {
	/// <summary>
	/// Useful constant strings such as HTTP methods.
	/// </summary>
	public static class HTTPConsts {
		/// <summary>
		/// Gets the HTTP method identifier.
		/// </summary>
		/// <returns>The HTTP method identifier.</returns>
		/// <param name="_method">Method.</param>
		public static string GetHTTPMethodID(HTTPMethod _method) {
			switch(_method) {
			case HTTPMethod.GET:
			case HTTPMethod.POST:
			case HTTPMethod.PUT:
			case HTTPMethod.DELETE:
				// The enum name is itself the HTTP verb, so these four cases map to their own
				// names. Any other value yields null.
				return _method.ToString();
			default:
				return null;
			}
		}

		/// <summary>
		/// Gets the HTTP method by identifier.
		/// </summary>
		/// <returns>The HTT method.</returns>
		/// <param name="_id">Identifier.</param>
		public static HTTPMethod GetHTTPMethodByID(string _id) {
			// Matching is exact and case-sensitive, so "get" returns UNKNOWN.
			if(_id == HTTPMethod.GET.ToString()) {
				return HTTPMethod.GET;
			} else if(_id == HTTPMethod.POST.ToString()) {
				return HTTPMethod.POST;
			} else if(_id == HTTPMethod.PUT.ToString()) {
				return HTTPMethod.PUT;
			} else if(_id == HTTPMethod.DELETE.ToString()) {
				return HTTPMethod.DELETE;
			} else {
				// Unrecognised or null input returns UNKNOWN rather than throwing.
				return HTTPMethod.UNKNOWN;
			}
		}
	}
}
