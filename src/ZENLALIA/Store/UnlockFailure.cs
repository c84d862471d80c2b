/*
 * Event for a failed unlock. FullStoreActionProvider reads RuleResult.status without a null check,
 * so senders must supply a rule result; only FAIL or NOT_RESOLVED produces a panel.
 */
using Brimenex.Transactions;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class UnlockFailure : Event
	{
		public const string EVENT_ID = "UnlockFailure";

		private string m_resourceID;
		private RuleExecutionResult m_ruleResult;

		public UnlockFailure(string _resourceID, RuleExecutionResult _ruleResult) : base("UnlockFailure")
		{
			m_resourceID = _resourceID;
			m_ruleResult = _ruleResult;
		}

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		public RuleExecutionResult RuleResult
		{
			get
			{
				return m_ruleResult;
			}
		}
	}
}
