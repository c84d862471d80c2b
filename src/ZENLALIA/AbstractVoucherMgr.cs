/*
 * Builds voucher queries and consumption on two abstract operations: a per-feature count and a
 * signed add. A feature is accessible while it has at least one voucher. Consuming is an add with
 * a negative count, and GetMaxToConsume lets subclasses clamp that to the current stock.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA
{
    public abstract class AbstractVoucherMgr : BasicFeatureAccessProvider, IFeatureVoucherMgr, IFeatureVoucherProvider
    {
        public abstract int GetTotalVouchers(GameFeature _feature);
        public abstract int AddVouchers(GameFeature _feature, int _count);

        public bool HasVoucher(GameFeature _feature)
        {
            return GetTotalVouchers(_feature) > 0;
        }

        public bool HasVouchers(GameFeature _feature, int _count)
        {
            return GetTotalVouchers(_feature) >= _count;
        }

        /// <summary>
        /// An empty dictionary yields true. The first feature that is short of its required count
        /// stops the loop.
        /// </summary>
        public bool HasVouchers(IDictionary<GameFeature, int> _vouchers)
        {
            foreach (var pair in _vouchers)
            {
                if (!HasVouchers(pair.Key, pair.Value))
                {
                    return false;
                }
            }

            return true;
        }

        public int AddVoucher(GameFeature _feature)
        {
            return AddVouchers(_feature, 1);
        }

        public int ConsumeVoucher(GameFeature _feature)
        {
            return AddVouchers(_feature, -1);
        }

        public int ConsumeVouchers(GameFeature _feature, int _count)
        {
            return AddVouchers(_feature, -_count);
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            return HasVoucher(_feature);
        }

        /// <summary>
        /// Takes a count of zero or less and limits it to the stock. Asking for -5 with 3 vouchers
        /// gives Math.Max(-5, -3) = -3, and with 0 vouchers the result is 0.
        /// </summary>
        protected int GetMaxToConsume(GameFeature _feature, int _consumeCount)
        {
            if (_consumeCount > 0)
            {
                throw new ArgumentOutOfRangeException("Invalid consume count: " + _consumeCount + ". Must be negative or zero.");
            }

            int available = GetTotalVouchers(_feature);
            return Math.Max(_consumeCount, -available);
        }
    }
}
