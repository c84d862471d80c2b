/*
 * Maps trait strings to context parsers, filled at construction or through RegisterParser and
 * queried by GetParserForTrait. The resources parser asks it for one parser per key of a
 * resource's "context" object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Brimenex.Servercomm.Json
{
    public class ContextParserMgr
    {
        private Dictionary<string, IContextParser> m_parsers;

        public ContextParserMgr()
            : this(new List<IContextParser>())
        { }

        public ContextParserMgr(params IContextParser[] _parsers)
            : this(_parsers.ToList())
        { }

        public ContextParserMgr(IList<IContextParser> _parsers)
        {
            // ToDictionary keys each parser by its own trait and throws on a repeated trait, so
            // each trait maps to exactly one parser.
            m_parsers = _parsers.ToDictionary(item => item.GetAssociatedTrait(), item => item);
        }

        public void RegisterParser(IContextParser _parser)
        {
            // Dictionary.Add also throws when the trait is already registered.
            m_parsers.Add(_parser.GetAssociatedTrait(), _parser);
        }

        public IContextParser GetParserForTrait(string _trait)
        {
            IContextParser parser = null;
            // An unknown trait leaves parser null, and callers treat that as "no parser".
            m_parsers.TryGetValue(_trait, out parser);
            return parser;
        }
    }
}
