using UnityEngine;
using System.Collections.Generic;

namespace ZENLALIA 
{
	public interface IFeatureVoucherProvider
	{
		/// <summary>
		/// Vouchers are counted per feature; HasVoucher is the count-of-one case of HasVouchers.
		/// </summary>
		bool HasVoucher(GameFeature _feature);
		bool HasVouchers(GameFeature _feature, int _count);
		/// <summary>
		/// Checks several features at once, each against its own required count.
		/// </summary>
		bool HasVouchers(IDictionary<GameFeature, int> _vouchers);
		int GetTotalVouchers(GameFeature _feature);
	}
	
	public interface IFeatureVoucherMgr : IFeatureVoucherProvider 
	{
		/// <summary>
		/// Returns how many were added, which can differ from the count requested.
		/// </summary>
		int AddVoucher(GameFeature _feature); //returns amount of newly added vouchers
		int AddVouchers(GameFeature _feature, int _count); //returns amount of newly added vouchers
		/// <summary>
		/// Returns the remaining count after consuming, not the amount consumed.
		/// </summary>
		int ConsumeVoucher(GameFeature _feature); //returns amount of remaining vouchers after this consumption
		int ConsumeVouchers(GameFeature _feature, int _count); //returns amount of remaining vouchers after this consumption
	}
}
