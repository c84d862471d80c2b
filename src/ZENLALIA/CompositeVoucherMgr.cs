/*
 * Presents several voucher managers as one. Counts are summed across them. An add or consume is
 * offered to each manager in order, passing on only the part the earlier managers did not apply.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public class CompositeVoucherMgr : AbstractVoucherMgr
    {
        private IList<IFeatureVoucherMgr> m_voucherMgrs;

        public CompositeVoucherMgr(params IFeatureVoucherMgr[] _vouchers)
        {
            m_voucherMgrs = _vouchers;
        }

        public override int GetTotalVouchers(GameFeature _feature)
        {
            int voucherCount = 0;
            foreach (var provider in m_voucherMgrs)
            {
                voucherCount += provider.GetTotalVouchers(_feature);
            }

            return voucherCount;
        }

        /// <summary>
        /// Example: consuming 3 when the first manager applies -1 leaves _count at -2 for the next
        /// one. The loop stops once nothing remains.
        /// </summary>
        public override int AddVouchers(GameFeature _feature, int _count)
        {
            int totalAdded = 0;
            foreach (var provider in m_voucherMgrs)
            {
                int added = provider.AddVouchers(_feature, _count);

                _count -= added;
                totalAdded += added;

                if (_count == 0)
                {
                    break;
                }
            }

            return totalAdded;
        }
    }
}
