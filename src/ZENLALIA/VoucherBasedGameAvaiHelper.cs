/*
 * Puts premium vouchers in front of a wrapped helper. A premium-only game with a voucher gets
 * PremiumVoucher; every other reason and the energy source come from the inner helper.
 */
using Brimenex.Core;

using ValleRia.Application;

namespace ZENLALIA
{
	public class VoucherBasedGameAvaiHelper : AbstractGameAvaiWrapper
	{
		public VoucherBasedGameAvaiHelper(IGameAvailabilityHelper _helper)
			:base(_helper)
		{
		}

		public override MinigameAvailabilityReason GetMinigameAvailabilityReason (string _minigame)
		{
			if (GameAvailUtils.IsPremiumOnly(_minigame) && HasPremiumVoucher(_minigame))
			{
				return MinigameAvailabilityReason.PremiumVoucher;
			}

			return InternalHelper.GetMinigameAvailabilityReason(_minigame);
		}

		public override EnergySource CurrentEnergySource
		{
			get { return InternalHelper.CurrentEnergySource; }
		}

		private bool HasPremiumVoucher(string _minigame)
		{
			// Either a general premium-content voucher or a per-game resource such as
			// "premium_access_voucher_SizeMatters" is enough.
			return ServicesByType.GetService<AbstractVoucherMgr>().HasVoucher(GameFeature.PremiumContent) 
                || Luminus.Instance.UserHasResource("premium_access_voucher_" + _minigame);
		}
	}
}
