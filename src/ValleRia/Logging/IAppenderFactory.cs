namespace ValleRia.Logging {

	/// <summary>
	/// Specifies a factory that provides <see cref="IAppender">appenders</see>.
	/// </summary>

	public interface IAppenderFactory {
		/// <summary>
		/// Exposes the appender.
		/// </summary>
		IAppender Appender { get; }
	}
}	// ValleRia.Logging
