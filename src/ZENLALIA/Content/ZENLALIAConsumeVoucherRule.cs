using System;

using Brimenex.Resources;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.State;
using Brimenex.Transactions;
using Brimenex.Offline.Transactions;

using ValleRia.Logging;

using Brimenex.Servercomm;
using System.Collections.Generic;

namespace ZENLALIA.Content
{
	// Handles a voucher resource consumption.
	public class ZENLALIAConsumeVoucherRule : AbstractRuleExecutor
	{
		public ZENLALIAConsumeVoucherRule(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
			: base(new List<string> { "consume_voucher" }, _resourceMgr, _runtimeVars, _metricModHelper)
        {
        }

		/// <summary>
		/// Offline voucher use: lowers the voucher count by the requested quantity, but never below
		/// zero.
		/// </summary>
		public override RuleExecutionResult ExecuteTransaction (TransactionParams _params, IResourceCollection _selectedState, IResourceCollection _diffState, MetricsContainer _metrics)
		{
			string voucher_resource_key = null;
			// A missing or empty resource list throws here, and that becomes a FAIL result.
			try {
				voucher_resource_key = _params.resourceList[0];
			} catch (Exception) {
				return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "No voucher resource defined, cannot execute consume_voucher", RuleExecutionResult.AdditionalDirective.DIR_NONE);
			}

			int quantity = 0;
			try {
				// A missing or non-integer "quantity" returns FAIL; a value beyond Int32 range
				// fails the same way.
				quantity = Convert.ToInt32(_params.raw_params["quantity"]);
			} catch (Exception) {
				return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "No voucher quantity defined, cannot execute consume_voucher", RuleExecutionResult.AdditionalDirective.DIR_NONE);
			}

			// first check our total voucher count
			int numCurrentVouchers = _selectedState.GetResourceCount(voucher_resource_key);

			// quick fix: do not let us use up more than we have...
			quantity = Math.Min(numCurrentVouchers, quantity);

			// modify state
			if(quantity > 0)
			{
				// Vouchers have 'less_is_better' type, so a positive amount given should actually decrement
				_selectedState.SetResourceCount(voucher_resource_key, numCurrentVouchers - quantity); // decrement by 'quantity'
				// The diff records a negative change so it matches the change made to the selected
				// state.
				_diffState.AddResourceCount(voucher_resource_key, -quantity); // increment by '-quantity'
			}

			// Example: with 2 vouchers and quantity 5 the amount is cut to 2, and the count ends
			// at 0. A quantity of 0 or less changes nothing and still returns OK.
			Logger.Debug("Voucher rule executed offline. Removed:" + quantity + " --> new count=" + (numCurrentVouchers - quantity), null);
			return new RuleExecutionResult(true, ServerResponseStatus.OK, string.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE);
		}
	}
}
