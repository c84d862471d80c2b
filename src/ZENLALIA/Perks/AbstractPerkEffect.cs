using System.Collections.Generic;


namespace ZENLALIA.Perks
{
	/// <summary>
	/// AbstractPerkEffect class serves as a base for all perk effects and defines
	/// common functionality for all effects.
	/// </summary>
	public abstract class AbstractPerkEffect : IEffect
	{
		string m_effectType;
		IRandomUseFilter m_randomUse;
		IList<PlaySessionMode> m_playSessionModes;
		IList<EnergyConsumptionMode> m_energyModes;
		IList<TimeMode> m_timeModes;


		/// <summary>
		/// Creates a new perk effect.
		/// </summary>
		/// <param name="_type">Effect type identifying the effect.</param>
		public AbstractPerkEffect (string _type)
		{
			// m_playSessionModes is left null, unlike the energy and time lists. An effect must
			// have SupportedPlaySessionModes set before Apply, or the Contains check throws.
			m_effectType = _type;
			// A null RandomUse makes CheckRandomPass always pass.
			m_randomUse = null;
			// Empty mode lists mean Apply rejects the effect in every mode until the lists are
			// filled.
			m_energyModes = new List<EnergyConsumptionMode>();
			m_timeModes = new List<TimeMode>();

		}

		/// <summary>
		/// Gets the type of the effect.
		/// </summary>
		/// <value>The type of the effect.</value>
		public string EffectType {
			get {
				return m_effectType;
			}
		}

		/// <summary>
		/// Gets the rule which determines if the effect is applied randomly or not.
		/// </summary>
		/// <value>The random use rule.</value>
		public IRandomUseFilter RandomUse {
			get {
				return m_randomUse;
			}
			set
			{
				m_randomUse = value;
			}
		}


		/// <summary>
		/// Gets or sets the supported play session modes.
		/// The perk effect will not be applied if the current play session mode
		/// is not among the supported ones.
		/// </summary>
		/// <value>The supported play session modes.</value>
		public IList<PlaySessionMode> SupportedPlaySessionModes {
			get {
				return m_playSessionModes;
			}
			set {
				m_playSessionModes = value;
			}
		}

		/// <summary>
		/// Gets the supported energy modes for this effect.
		/// </summary>
		/// <value>The supported energy modes.</value>
		public IList<EnergyConsumptionMode> SupportedEnergyModes {
			get {
				return m_energyModes;
			}
			set {
				m_energyModes = value;
			}
		}
			

		/// <summary>
		/// Gets the supported time modes.
		/// </summary>
		/// <value>The supported time modes.</value>
		public IList<TimeMode> SupportedTimeModes {
			get {
				return m_timeModes;
			}
			set {
				m_timeModes = value;
			}
		}

		/// <summary>
		/// Gets the area in which the effect can be applied.
		/// </summary>
		/// <value>The area of application.</value>
		public abstract AreaOfEffectApplication AreaOfApplication { get; }



		#region ToString

		/// <summary>
		/// Debug information
		/// </summary>
		/// <returns>information about the effect</returns>
		public override string ToString()
		{
			return string.Format("[AbstractPerkEffect: EffectType={0}]", EffectType);
		}

		#endregion

	}
	
}
