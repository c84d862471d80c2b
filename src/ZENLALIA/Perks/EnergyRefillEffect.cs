namespace ZENLALIA.Perks
{
	/// <summary>
	/// Energy refill effect immplementation.
	/// </summary>
	public class EnergyRefillEffect : AbstractPerkEffect, IEnergyRefillEffect
	{
		/// <summary>
		/// The number of energy points given back at end of session.
		/// </summary>
		int m_energyUnits;

		/// <summary>
		/// Creates the effect with the energy units to refill.
		/// </summary>
		/// <param name="_energyUnits">Energy units to refill.</param>
		public EnergyRefillEffect (int _energyUnits) : base ("energy-refill-best-score")
		{
			m_energyUnits = _energyUnits;
		}

		/// <summary>
		/// Gets the area of application. For this effect it is <see cref="AreaOfEffectApplication.EndOfSession"/>
		/// </summary>
		/// <value>The area of application.</value>
		public override AreaOfEffectApplication AreaOfApplication {
			get {
				return AreaOfEffectApplication.EndOfSession;
			}
		}


		/// <summary>
		/// How many energy points are to be refilled.
		/// </summary>
		public int EnergyUnits {
			get {
				return m_energyUnits;
			}
		}
	}

}
