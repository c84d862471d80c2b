/*
 * Turns ISerializable objects into JSON text with TinyJSON. Before dumping, ExpandObjects walks
 * the value: serializable objects are replaced by their serialization data, dictionaries and lists
 * are rebuilt with expanded entries, and anything else passes through unchanged. TinyJSON
 * therefore only sees plain dictionaries, lists and leaf values.
 */
using ValleRia.Serialization;
using TinyJSON;
using System.Collections;
using System.Collections.Generic;

namespace Brimenex.Servercomm.Serialization{
    public class JsonSerializer: ISerializer{

        public JsonSerializer(){}

        public string Serialize(ISerializable _toBeSerialized){
            return TinyJSON.JSON.Dump(ExpandObjects(_toBeSerialized), false);
        }

        public string Serialize(SerializationData _toBeSerialized){
            return TinyJSON.JSON.Dump(ExpandObjects(_toBeSerialized.Data), false);
        }

        /// <summary>
        /// The ISerializable test comes first, so a type that is both serializable and a collection
        /// is written from its GetSerializationData. That data is expanded again because it may
        /// itself hold serializable objects. Example: a GameResource's "traits" list of
        /// ResourceTrait becomes a list of name strings.
        /// </summary>
        private object ExpandObjects(object _toExpand){
            if(_toExpand is ISerializable){
                return ExpandObjects((_toExpand as ISerializable).GetSerializationData().Data);
            }
            if(_toExpand is IDictionary){
                return ExpandDictionary(_toExpand as IDictionary);
            }
            if(_toExpand is IList){
                return ExpandList(_toExpand as IList);
            }
            return _toExpand;
        }

        private object ExpandDictionary(IDictionary _toExpand){
            Dictionary<object, object> rtnDict = new Dictionary<object, object>();

            foreach(object key in _toExpand.Keys){
                rtnDict[key] = ExpandObjects(_toExpand[key]);
            }
            return rtnDict;
        }

        private object ExpandList(IList _toExpand){
            List<object> rtnList = new List<object>();

            foreach(object entry in _toExpand){
                rtnList.Add(ExpandObjects(entry));
            }

            return rtnList;
        }
    }

}
