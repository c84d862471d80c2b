/*
 * String-keyed collection of ILocalUserParser instances; the params constructor registers each
 * supplied pair, in order, through the base class's Add.
 */
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Logging;

namespace ValleRia.Social {
    public class LocalUserParserMgr : CollectionByStringID<ILocalUserParser> {
        public LocalUserParserMgr() {}
        public LocalUserParserMgr(params KeyValuePair<string, ILocalUserParser>[] _managers) {
            foreach (KeyValuePair<string, ILocalUserParser> entry in _managers) {
                Add(entry.Key, entry.Value);
            }
        }
    }
}
