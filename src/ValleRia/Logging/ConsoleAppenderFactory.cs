namespace ValleRia.Logging
{
    /// <summary>
    /// The <code>IAppenderFactory</code> for the <code>ConsoleAppender</code>.
    /// </summary>
    public class ConsoleAppenderFactory : IAppenderFactory
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConsoleAppenderFactory()
        {
        }

        /// <summary>
        /// Returns a new <code>ConsoleAppender</code>.
        /// </summary>
        public IAppender Appender
        {
            // Every read creates a new appender, so callers that read twice get two separate
            // instances.
            get { return new ConsoleAppender(); }
        }
    }
}
