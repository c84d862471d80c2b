namespace ValleRia.Logging
{
    /// <summary>
    /// Prints to the console.
    /// </summary>
    public class ConsoleAppender : IAppender
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConsoleAppender()
        {
        }

        /// <summary>
        /// Takes a formatted <code>string</code> and outputs it.
        /// </summary>
        /// <param name="_message">The given <code>string</code> that is supposed to be printed.</param>
        /// <param name="_level">
        /// The severity level of the given message. Can be used to separate entries on different logging channels.
        /// </param>
        public void Append(string _message, LogLevel _level)
        {
            // The level is ignored; every entry goes to standard output on one line.
            System.Console.WriteLine(_message);
        }
    }
}
