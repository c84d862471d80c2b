/*
 * Converts a resource-list response into GameResource objects. Each element of the "resources"
 * array goes through CreateGameResource, which reads name and version and then fills in traits,
 * contexts, metadata and dates. Context and metadata values are handed to parsers looked up by key
 * in the two injected managers, so which keys are understood depends on what was registered there.
 * Elements that are not objects are skipped, and keys with no parser are logged or ignored rather
 * than failing the response.
 */
using System;
using System.Collections.Generic;

using TinyJSON;
using Brimenex.Resources;
using Brimenex.ThirdParty.TinyJSON;
using ValleRia.Logging;
using ValleRia.Utils.Date;

namespace Brimenex.Servercomm.Json
{
    public class ResourcesResponseParser : BasicResponseParser
    {
        /// <summary>
        /// Supplies the parser for each key of a resource's "context" object.
        /// </summary>
        protected ContextParserMgr m_contextParserMgr;

        /// <summary>
        /// Supplies the parser for each key of a resource's "metadata" object.
        /// </summary>
        protected MetaParserMgr m_metaParserMgr;

        public ResourcesResponseParser(ContextParserMgr _contextParserMgr, MetaParserMgr _metaParserMgr)
        {
            m_contextParserMgr = _contextParserMgr;
            m_metaParserMgr = _metaParserMgr;
        }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            // Null data still yields a response object, carrying the status and a null list rather
            // than an empty one.
            if(_data == null) { return new ServerResponseResources(ParseStatus(_data), null); }

            List<GameResource> resources = new List<GameResource>();
            if(_data.HasKey("resources"))
            {
                ProxyArray array = _data.GetValue("resources") as ProxyArray;
                // A missing or non-array "resources" node gives an empty list, not null.
                if(array != null)
                {
                    foreach(Variant item in array)
                    {
                        // Non-object elements arrive here as null and come back null, so they are
                        // dropped.
                        GameResource create = CreateGameResource(item as ProxyObject);
                        if(create != null)
                        {
                            resources.Add(create);
                        }
                    }
                }
            }

            return new ServerResponseResources(ParseStatus(_data), resources);
        }

        public GameResource CreateGameResource(ProxyObject _obj)
        {
            if(_obj == null) { return null; }

            // A resource without "name" keeps an empty name rather than null.
            string name = string.Empty;
            if(_obj.HasKey("name"))
            {
                name = _obj.GetValue("name").ToString();
            }

            // -1 marks a resource that came without a "version".
            int version = -1;
            if(_obj.HasKey("version"))
            {
                // The explicit Variant-to-int conversion reads the numeric value directly.
                version = (int)_obj.GetValue("version");
            }

            GameResource res = new GameResource(name, version);

            // The four steps each read their own keys and add to res independently, so a missing
            // section leaves only that part unset.
            ParseTraitsIntoResource(_obj, res);
            ParseContextsIntoResource(_obj, res);
            ParseMetaIntoResource(_obj, res);
            ParseDateInfoIntoResource(_obj, res);

            return res;
        }

        public void ParseTraitsIntoResource(ProxyObject _rootObj, GameResource _resource)
        {
            // A missing "traits" key, or one that is not an array, leaves the resource without
            // traits.
            if(!_rootObj.HasKey("traits")) { return; }

            ProxyArray traits = _rootObj.GetValue("traits") as ProxyArray;
            if(traits != null)
            {
                foreach(Variant item in traits)
                {
                    // Every array element becomes a trait from its string form, with no filtering.
                    _resource.AddTrait(new ResourceTrait(item.ToString()));
                }
            }
        }

        public void ParseContextsIntoResource(ProxyObject _rootObj, GameResource _resource)
        {
            if(!_rootObj.HasKey("context")) { return; }

            ProxyObject contexts = _rootObj.GetValue("context") as ProxyObject;
            if(contexts == null) { return; }

            foreach(var entry in contexts)
            {
                string key = entry.Key;
                Variant value = entry.Value;

                // The context key doubles as the trait name that selects the parser.
                IContextParser parser = m_contextParserMgr.GetParserForTrait(key);
                if(parser != null)
                {
                    // The resource name is passed along so the parser can tie the context to its
                    // resource.
                    AbstractResourceContextInfo info = parser.ParseContext(value, _resource.Name);
                    if(info != null)
                    {
                        _resource.AddContext(info);
                    }
                    else
                    {
                        // A parser that returns null is logged, and the context is skipped.
                        Logger.Error("Context parser: " + parser + " returned a null context for: " + key);
                    }
                }
                else
                {
                    // Contexts with no registered parser are logged and dropped; the rest of the
                    // resource still loads.
                    Logger.Error("Found context but no parser was registered: " + key);
                }
            }
        }

        public void ParseMetaIntoResource(ProxyObject _rootObj, GameResource _resource)
        {
            if(!_rootObj.HasKey("metadata")) { return; }

            ProxyObject metaData = _rootObj.GetValue("metadata") as ProxyObject;
            if(metaData == null) { return; }

            foreach(var entry in metaData)
            {
                string key = entry.Key;
                Variant value = entry.Value;

                // Unlike contexts, metadata keys without a parser are skipped silently.
                AbstractMetaParser parser = m_metaParserMgr.GetParserForMetaID(key);
                if(parser != null)
                {
                    object meta = parser.ParseMeta(value);
                    // The parsed value is stored under the original key, even when ParseMeta
                    // returns null.
                    _resource.AddMetaDataInfo(key, meta);
                }
            }
        }

        /// <summary>
        /// The "created", "modified" and "available" values are read as UNIX timestamps and
        /// converted through DateUtils; each absent key leaves its date property untouched.
        /// </summary>
        public void ParseDateInfoIntoResource(ProxyObject _rootObj, GameResource _resource)
        {
            string created = "created";
            if(_rootObj.HasKey(created))
            {
                ProxyNumber number = _rootObj.GetValue(created) as ProxyNumber;
                // The value is cast to long before conversion, so it must be a JSON number.
                DateTime dateCreated = DateUtils.dateFromUNIXTimestamp((long)number);
                _resource.DateCreated = dateCreated;
            }

            string modified = "modified";
            if(_rootObj.HasKey(modified))
            {
                ProxyNumber number = _rootObj.GetValue(modified) as ProxyNumber;
                DateTime dateModified = DateUtils.dateFromUNIXTimestamp((long)number);
                _resource.DateModified = dateModified;
            }

            string available = "available";
            if(_rootObj.HasKey(available))
            {
                ProxyNumber number = _rootObj.GetValue(available) as ProxyNumber;
                DateTime dateAvailable = DateUtils.dateFromUNIXTimestamp((long)number);
                _resource.DateAvailable = dateAvailable;
            }
        }
    }
}
