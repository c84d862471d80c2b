/*
 * Turns the JSON parameters of a transaction command into TransactionParams: a rule name, a list
 * of resource names and an optional string map of raw parameters.
 */
using System.Linq;
using System.Collections.Generic;

using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Concrete parameter parser for transaction commands.
	/// </summary>
	public class TransactionParametersParser : IParametersParser
	{
		private const string RuleKey = "rule";
		private const string ResourcesKey = "resources";
        private const string RawParamsKey = "raw_params";

		public AbstractCommandParams ParseParameters(Variant _jsonData)
		{
			ProxyObject proxyData = _jsonData as ProxyObject;
			if(null == proxyData)
			{
				return null;
			}

			// Both the rule and resources keys are required. If either is missing, the whole
			// command gets null parameters.
			if (!proxyData.HasKey(RuleKey))
			{
				return null;
			}
			if (!proxyData.HasKey(ResourcesKey))
			{
				return null;
			}
			string ruleName = proxyData[RuleKey].ToString();

			// A resources value that is not an array leaves the list null rather than empty. Array
			// elements are kept in order as their ToString text.
			ProxyArray resources = proxyData[ResourcesKey] as ProxyArray;
			List<string> resourceStrings = null;
			if(resources != null)
			{
				resourceStrings = (from Variant x in resources
							   select x.ToString()).ToList();
			}


            Dictionary<string, string> rawParams = null;
            if (proxyData.HasKey(RawParamsKey))
            {
                ProxyObject test = proxyData[RawParamsKey] as ProxyObject;

                rawParams = (from KeyValuePair<string, Variant> item in test
                             select item).ToDictionary(x => x.Key, x => x.Value.ToString());
            }

            return new TransactionParams(
                ruleName,
                resourceStrings,
                rawParams);
		}
	}//class
}//namespace
