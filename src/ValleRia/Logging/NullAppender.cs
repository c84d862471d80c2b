namespace ValleRia.Logging
{
    /// <summary>
    /// Does absolutely nothing and removes the entries on the fly.
    /// </summary>
    public class NullAppender : IAppender
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NullAppender()
        {
        }

        /// <summary>
        /// Entries get removed on the fly.
        /// </summary>
        /// <param name="_message">The given <code>string</code> which is going to be removed.</param>
        /// <param name="_level">
        /// The severity level of the given message. Can be used to separate entries on different logging channels.
        /// </param>
        public void Append(string _message, LogLevel _level)
        {
        }
    }
}
