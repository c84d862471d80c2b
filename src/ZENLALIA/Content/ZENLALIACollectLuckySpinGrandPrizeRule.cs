/*
 * Registers a wheel rule under "collect_lucky_spin_grand_prize" and adds nothing else. When
 * executed offline it returns the failed result built by AbstractSpinWheelRule and leaves state
 * untouched.
 */
using Brimenex.Resources;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.State;
using Brimenex.Transactions;
using Brimenex.Offline.Transactions;

using Brimenex.Servercomm;

namespace ZENLALIA.Content
{
	// Collects the wheel grand prize
	public class ZENLALIACollectLuckySpinGrandPrizeRule : AbstractSpinWheelRule
	{
        public ZENLALIACollectLuckySpinGrandPrizeRule(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
			: base("collect_lucky_spin_grand_prize", _resourceMgr, _runtimeVars, _metricModHelper)
        {
        }
	}
}
