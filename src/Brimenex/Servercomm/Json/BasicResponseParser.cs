/*
 * Reads the status field out of a server's JSON reply. AbstractMetaParser is a base for parsers
 * that claim a list of metadata ids and turn a JSON value into an object. BasicResponseParser
 * loads the raw text with TinyJSON, expects a JSON object at the top level, and maps its "status"
 * string to a ServerResponseStatus.
 */
using System;
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json{
    public abstract class AbstractMetaParser{
        private System.Collections.Generic.List<string> m_associatedIDs;

        /// <summary>
        /// Keeps the caller's list itself, and GetAssociatedMetaIDs returns it, so edits to it
        /// change which ids HasMetaIDAssociated accepts.
        /// </summary>
        public AbstractMetaParser(System.Collections.Generic.List<string> _assocIDs){
            m_associatedIDs = _assocIDs;
        }

        public bool HasMetaIDAssociated(string _id){
            return m_associatedIDs.Contains(_id);
        }

        public System.Collections.Generic.List<string> GetAssociatedMetaIDs(){
            return m_associatedIDs;
        }

        public abstract object ParseMeta(Variant _jsonObj);
    }

	public class BasicResponseParser : IServerResponseParser
	{
		public BasicResponseParser () {}

		public ServerResponseBasic ParseResponse(string _response) {
			// A top-level array or scalar fails the as-cast and becomes null, which ParseStatus
			// reports as INVALID_STATUS.
			ProxyObject obj = JSON.Load(_response) as ProxyObject;
			return ParseResponse(obj);
		}

		public virtual ServerResponseBasic ParseResponse(ProxyObject _object) {
			ServerResponseBasic response = new ServerResponseBasic (this.ParseStatus (_object));
			return response;
		}

		/// <summary>
		/// INVALID_STATUS covers a null object, a missing status key and a non-string status value,
		/// since the null from ?. matches no case in GetStatus.
		/// </summary>
		protected ServerResponseStatus ParseStatus(ProxyObject _object) {
			ServerResponseStatus status = ServerResponseStatus.INVALID_STATUS;
			if(_object == null) {
				return status;
			}
			if (_object.HasKey (ServerCommConsts.kServerResponse_ParamStatus)) {
				status = ServerCommConsts.GetStatus ((_object.GetValue(ServerCommConsts.kServerResponse_ParamStatus) as ProxyString)?.ToString());
			}
			return status;
		}
	}
}
