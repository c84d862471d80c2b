namespace ValleRia.Network.Connectivity.Events
{
	using ValleRia.Events;

	/// <summary>
	/// Confirmation event for a completed instance of an <see cref="IWebResponseInspector" />.
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class WebResponseInspectionComplete : Event
	{
		/// <summary>
		/// Event ID/type for easy comparison
		/// </summary>
		public const string EVENT_ID = "ResponseInspectionComplete";

		/// <summary>
		/// Was the respose deemed valid?
		/// </summary>
		private bool m_validResponse;

		/// <summary>
		/// Initializes a new instance of the <see cref="WebResponseInspectionComplete"/> class.
		/// </summary>
		/// <param name="_validResponse">Was the actual response retrieved by the <see cref="IWebRequest" /> deemed valid?</param>
		public WebResponseInspectionComplete(bool _validResponse) : base(EVENT_ID)
		{
			// The value is fixed once the event is built and cannot be changed later.
			this.m_validResponse = _validResponse;
		}

		/// <summary>
		/// Is the response of the request considered valid?
		/// </summary>
		/// <returns><c>true</c> if this response is valid; otherwise, <c>false</c>.</returns>
		public bool IsResponseValid()
		{
			return m_validResponse;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format("[WebResponseInspectionComplete IsResponseValid={0}]", IsResponseValid());
		}
	}
}
