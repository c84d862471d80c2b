/*
 * Registers a wheel rule under "get_lucky_spin_wheel" and adds nothing else. When executed offline
 * it returns the failed result built by AbstractSpinWheelRule and leaves state untouched.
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
	// Provides data detailing the wheel prizes
	public class ZENLALIAGetLuckySpinWheelRule : AbstractSpinWheelRule
	{
        public ZENLALIAGetLuckySpinWheelRule(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
			: base("get_lucky_spin_wheel", _resourceMgr, _runtimeVars, _metricModHelper)
        {
        }
	}
}
