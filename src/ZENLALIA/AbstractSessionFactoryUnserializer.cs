/*
 * Turns a string of sessions split by '|', each holding minigame names split by ',', into nested
 * lists and back. Subclasses supply the string, and the wrapped factory answers whenever that
 * string is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Utils.String;


namespace ZENLALIA
{
	public abstract class AbstractSessionFactoryUnserializer : IInitialSessionFactory
    {
        public const char sessionDelimeter = '|';
        public const char minigameDelimeter = ',';
        private IInitialSessionFactory m_factory;
        
        public AbstractSessionFactoryUnserializer(IInitialSessionFactory _factory)
        {
            m_factory = _factory;
        }
        
        protected abstract string SerializedString
        {
            get;
        }
        
        public IEnumerable<IEnumerable<string>> InitialSessions
        {
            get
            {
                string s = SerializedString;
                // An absent or empty string means no override, so the wrapped factory's sessions
                // are used instead.
                if (string.IsNullOrEmpty(s))
                {
                    return m_factory.InitialSessions;
                }
                return Unserialize(s);
            }
        }
        
        public static IEnumerable<IEnumerable<string>> Unserialize(string _serialized)
        {
            return _serialized.Split<string>(sessionDelimeter, minigameDelimeter, StringSplitOptions.RemoveEmptyEntries);
        }
        
        public static string Serialize(IEnumerable<IEnumerable<string>> _unserialized)
        {
            // Each session's names are joined with ',' and the sessions with '|', so [[A,B],[C]]
            // gives "A,B|C"; a name containing either delimiter would not split back to itself.
            return string.Join(sessionDelimeter.ToString(), _unserialized.ToList().ConvertAll(item => string.Join(minigameDelimeter.ToString(), item.ToArray())).ToArray());
        }
	}
}
