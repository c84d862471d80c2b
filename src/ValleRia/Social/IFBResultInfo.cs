namespace ValleRia.Social
{
	/// <summary>
	/// Result of a Facebook call, with data, error text and reason.
	/// </summary>
	public interface IFBResultInfo
	{
		// The text, response or error content retrieved from facebook
		string Data { get; }
		// The error content in case request failed
		string Error { get; }
		/// <summary>
		/// This one is settable, so the reason can be set after the result is built.
		/// </summary>
		FailureReason FailureReason{ get; set; }

	}
}
