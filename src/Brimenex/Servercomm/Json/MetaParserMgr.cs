/*
 * Maps meta IDs to meta parsers, where one parser may claim several IDs. RegisterParser fills the
 * map, and GetParserForMetaID looks up the parser for a metadata key, returning null when none is
 * registered.
 */
using System;
using System.Collections.Generic;

namespace Brimenex.Servercomm.Json
{
    public class MetaParserMgr
    {
        private Dictionary<string, AbstractMetaParser> m_parsers;

        public MetaParserMgr()
        {
            m_parsers = new Dictionary<string, AbstractMetaParser>();
        }

        public void RegisterParser(AbstractMetaParser _parser)
        {
            // A null parser is ignored without error.
            if(_parser == null) { return; }
            foreach(string id in _parser.GetAssociatedMetaIDs())
            {
                // Each ID may belong to one parser only. IDs of this parser handled before the
                // clash stay registered when the exception is thrown.
                if(m_parsers.ContainsKey(id))
                {
                    throw new ArgumentException("There is a parser already registered for meta ID '" + id + "'");
                }
                m_parsers.Add(id, _parser);
            }
        }

        public AbstractMetaParser GetParserForMetaID(string _id)
        {
            AbstractMetaParser parser = null;
            // An unknown ID leaves parser null.
            m_parsers.TryGetValue(_id, out parser);
            return parser;
        }
    }
}
