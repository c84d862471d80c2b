/*
 * Keeps voucher counts in a per-feature dictionary that lives only as long as this instance.
 * Features never set count zero.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public class MemoryBasedVoucherMgr : AbstractVoucherMgr
    {
        private IDictionary<GameFeature, int> m_vouchersPerFeature;

        public MemoryBasedVoucherMgr()
        {
            m_vouchersPerFeature = new Dictionary<GameFeature, int>();
        }

        public override int GetTotalVouchers(GameFeature _feature)
        {
            int count;
            if (!m_vouchersPerFeature.TryGetValue(_feature, out count))
            {
                count = 0;
            }

            return count;
        }

        public override int AddVouchers(GameFeature _feature, int _count)
        {
            // Consumption is clamped so the count never drops below zero: with 2 stored and -5
            // asked, the result is -2, leaving 0, and -2 is returned. Positive adds apply in full.
            if (_count < 0)
                _count = GetMaxToConsume(_feature, _count);

            int count = GetTotalVouchers(_feature);
            int newCount = count + _count;

            m_vouchersPerFeature[_feature] = newCount;
            return _count;
        }
    }
}
