using ValleRia.Collections;
using ValleRia.Serialization;
using System.Collections.Generic;

namespace Brimenex.Commands
{
    ///<summary>
    /// Contains rule and a list of resourceID's to execute a transaction on.
    ///</summary>
    public class TransactionParams : AbstractCommandParams
    {
        ///<summary>
        /// Key containing the rule name when the parameters are serialized.
        ///</summary>
        private const string RuleKey = "rule";

        ///<summary>
        /// Key containing the resourceID list when the parameters are serialized.
        ///</summary>
        private const string ResourcesListKey = "resources";

        ///<summary>
        /// Key containing the raw parameters when the parameters are serialized.
        ///</summary>
        private const string RawParamsKey = "raw_params";

        ///<summary>
        /// Transaction rule executed. Describes which merging strategy the server will take, and which resources to merge into the main state.
        ///</summary>
        public readonly string rule;

        ///<summary>
        /// List of resourceID the serve will need to fetch to perform the transaction.
        ///</summary>
        public readonly List<string> resourceList;

		/// <summary>
		/// Some extra params associated with a transaction, these get normalized before sending to the server.
		/// </summary>
		public readonly Dictionary<string, string> raw_params;

		public TransactionParams(string _rule, List<string> _resourceList, Dictionary<string, string> _params)
        {
            this.rule = _rule;			
            // A null list or dictionary is replaced with an empty one, so the members below never
            // need null checks.
            if (_resourceList == null)
            {
                this.resourceList = new List<string>();
            }
            else
            {
                this.resourceList = _resourceList;
            }
			if (_params == null)
			{
				this.raw_params = new Dictionary<string, string>();
			}
			else
			{
				this.raw_params = _params;
			}

		}

		public void AddParam(string _key, string _value)
		{
			// Dictionary.Add throws if the key already exists; use it only for new keys.
			raw_params.Add(_key, _value);
		}

		/// <summary>
		/// Returns _default when the key is missing; TryGetValue overwrites _val, which is why
		/// _default is returned directly.
		/// </summary>
		public string GetParam(string _paramKey, string _default = "")
		{
			string _val = _default;
			if (raw_params.TryGetValue(_paramKey, out _val))
			{
				return _val;
			}
			return _default;
		}

        public override SerializationData GetSerializationData()
        {
            // The key names are the wire format the server reads, so renaming the constants
            // changes the request.
            return new SerializationData(new Dictionary<string, object> {
                { RuleKey, this.rule },
                { ResourcesListKey, this.resourceList },
				{RawParamsKey, this.raw_params}
            });
        }

		public override string ToString()
		{
			return string.Format("[TransactionParams Rule={0}, Resources={1}, RawParams={2}]", rule, resourceList.Dump(), raw_params.Dump());
		}
	}
}
