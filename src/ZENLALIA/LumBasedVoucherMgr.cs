/*
 * Reads voucher counts from Luminus resources and spends them through a consume rule. FreeEnergy
 * and PremiumContent share the "premium_access_voucher" stock, and RelaxedMode has its own; all
 * other features count zero.
 */
using ValleRia.Logging;

namespace ZENLALIA
{
    public class LumBasedVoucherMgr : AbstractVoucherMgr
    {
        public LumBasedVoucherMgr()
        {
        }

        public override int GetTotalVouchers(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.FreeEnergy:
                case GameFeature.PremiumContent:
                    return GetCount("premium_access_voucher");
                
                case GameFeature.RelaxedMode:
                    return GetCount("relaxed_mode_voucher");
                
                default: 
                    return 0;
            }
        }

        public override int AddVouchers(GameFeature _feature, int _count)
        {
            // Only consumption is handled here. A count of zero or more adds nothing and returns
            // 0.
            if (_count >= 0)
            {
                return 0;
            }

            string resourceID = ZENLALIAConsts.GetVoucherResourceByFeature(_feature);
            if (resourceID == null)
            {
                Logger.Error("No voucher resource was found for feature: " + _feature + ". If this feature does not have vouchers, then this is harmless.");
                return 0;
            }

            // The count is clamped to the stock, then negated into the positive amount the rule
            // takes, and that amount is also returned. For example, a request of -5 with 2
            // vouchers consumes 2 and returns 2.
            _count = -GetMaxToConsume(_feature, _count);
            ZENLALIALumHelper.Instance.ExecuteConsumeVoucherRule(resourceID, _count);
            return _count;
        }

        private int GetCount(string _resourceID)
        {
            return Brimenex.Core.Luminus.Instance.GetResourceCount(_resourceID);
        }
    }
}
