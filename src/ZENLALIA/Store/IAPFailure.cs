/*
 * Carries a failed purchase's resource ID, its errors as strings and an optional rule result to
 * store listeners, and FullStoreActionProvider reads these to pick a FailureType and a message.
 * The StoreError overload converts each enum value to its name, so both constructors store the
 * string form that GetIAPFailureType compares against.
 */
using System.Collections.Generic;
using System.Linq;
using Brimenex.Transactions;
using ValleRia.AppStores;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class IAPFailure : Event
	{
		public const string EVENT_ID = "IAPFailure";

		private string m_resourceID;
		private IList<string> m_errors;
		private RuleExecutionResult m_ruleResult;


		public IAPFailure(string _resourceID, IList<string> _errors, RuleExecutionResult _ruleResult) : base("IAPFailure")
		{
			m_resourceID = _resourceID;
			m_errors = _errors;
			m_ruleResult = _ruleResult;
		}
		public IAPFailure(string _resourceID, IList<StoreError> _errors, RuleExecutionResult _ruleResult) : this(_resourceID, _errors.ToList().ConvertAll(x => x.ToString()), _ruleResult)
		{
		}
		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		public IList<string> Errors
		{
			get
			{
				return m_errors;
			}
		}

		public RuleExecutionResult RuleResult
		{
			get
			{
				return m_ruleResult;
			}
		}

		public enum FailureType
		{
			PurchasesNotAvailable,
			NotSupportedOffline,
			PurchaseAborted,
			GenericError
		}
	}
}
