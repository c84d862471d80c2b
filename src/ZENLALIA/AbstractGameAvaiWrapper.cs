/*
 * Base for availability helpers that can wrap an inner helper. Subclasses decide a
 * MinigameAvailabilityReason and may defer to InternalHelper, and GetMinigameAvailability turns
 * that reason into an availability through ZENLALIAConsts.
 */
using Brimenex.Core;

using ValleRia.Application.Expiration;
using ValleRia.ExpiringAccess;
using ValleRia.Application;

namespace ZENLALIA
{
	public abstract class AbstractGameAvaiWrapper : IGameAvailabilityHelper
	{
		private IGameAvailabilityHelper m_internalHelper;

		/// <summary>
		/// Leaves the inner helper null, for a helper at the end of a chain.
		/// </summary>
		public AbstractGameAvaiWrapper()
			:this(null)
		{
		}

		public AbstractGameAvaiWrapper(IGameAvailabilityHelper _helper)
		{
			m_internalHelper = _helper;
		}

		public MinigameAvailability GetMinigameAvailability (string _minigame)
		{
			MinigameAvailabilityReason reason = GetMinigameAvailabilityReason(_minigame);
			return ZENLALIAConsts.GetAvailabilityByReason(reason);
		}

		protected IGameAvailabilityHelper InternalHelper
		{
			get { return m_internalHelper; }
		}

		public abstract MinigameAvailabilityReason GetMinigameAvailabilityReason (string _minigame);
		public abstract EnergySource CurrentEnergySource { get; }

	}
}
