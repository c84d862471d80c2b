namespace ValleRia.Network.Connectivity {
	
	/// <summary>
	/// Specifies ways in which the connectivity detector may check for the
	/// presence of correct response string.
	/// </summary>
	public enum ContentMatchingType {
		/// <summary>
		/// Equals needs an exact match of the response, while Contains accepts the string anywhere
		/// in it.
		/// </summary>
		Equals,
		Contains
	}

}	// ValleRia.Network.Connectivity
