using System;
using System.Collections.Generic;
using ValleRia.Application;
using Brimenex.Core;
using ValleRia.Logging;
using ValleRia.Collections;

namespace ZENLALIA.Perks
{

	
	/// <summary>
	/// Abstract class which takes care of a lot of nitty gritty stuff when implementing a new effect.
	/// Provides all descendants with the current state (<see cref="ZENLALIA.Perks.PlaySessionMode"/>,
	/// energy consumption mode and time mode).
	/// 
	/// Besides that it checks common stuff as random use checks etc.
	/// 
	/// </summary>
	public abstract class AbstractEffectExecutor : IEffectExecutor
	{

		/// <summary>
		/// Effect types this executor handles. Other types are ignored without logging.
		/// </summary>
		IList<string> m_supportedEffects;

		PlaySessionMode m_currentPlaySessionMode;

		RandomUseCalcResult m_randomUseResult;


		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Perks.AbstractEffectExecutor"/> class.
		/// </summary>
		/// <param name="_supportedEffects">List of supported effects.</param>
		public AbstractEffectExecutor (IList<string> _supportedEffects )
		{
			m_supportedEffects = _supportedEffects;
			m_randomUseResult = RandomUseCalcResult.Unprocessed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Perks.AbstractEffectExecutor"/> class.
		/// </summary>
		/// <param name="_supportedEffects">List of supported effects.</param>
		public AbstractEffectExecutor (params string[] _supportedEffects )
			: this(new List<string>(_supportedEffects))
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Perks.AbstractEffectExecutor"/> class.
		/// </summary>
		/// <param name="_supportedEffect">The supported effect (just one).</param>
		public AbstractEffectExecutor(string _supportedEffect)
			: this(new List<string>{_supportedEffect})
		{

		}

		/// <summary>
		/// Sets the current play session mode.
		/// </summary>
		/// <param name="_mode">play session mode.</param>
		public void SetCurrentSessionMode(PlaySessionMode _mode)
		{
			m_currentPlaySessionMode = _mode;
		}
		/// <summary>
		/// Tries to apply an effect.
		/// First checks if the effect is supported (wheter array in constructor contains the effect type).
		/// If the effect is supported it checks if the effect is to be applied in the current session, energy and time mode.
		/// Then proceeds according to the precalculated RandomUse result.
		/// In case the result is RandomUseCalcResult.Unprocessed ApplyCustom is called without forcing the effect,
		/// so the descendant decides (for example through CheckRandomPass) whether to apply it.
		/// </summary>
		/// <param name="_effect">Effect to try to apply.</param>
		/// <param name="_precalculatedOdds">random result which should have been calculated beforehand.</param>
		public void Apply (AbstractPerkEffect _effect, RandomUseCalcResult _precalculatedOdds)
		{
			// The odds are stored before any filter check, so RandomUseResult reflects this call
			// even when the effect is skipped.
			m_randomUseResult = _precalculatedOdds;
			// The checks run in order: type, then session mode, then energy mode, then time mode.
			// Only type rejection is silent; the other three log at debug level.
			if (!m_supportedEffects.Contains(_effect.EffectType))
			{
				return;
			}
			if (!_effect.SupportedPlaySessionModes.Contains(CurrentPlaySessionMode))
			{
				ValleRia.Logging.Logger.Debug("Cannot apply '" + this 
					+ "' effect because the current session mode:"
					+ CurrentPlaySessionMode 
					+ " is not among the ones supported: "
					+ _effect.SupportedPlaySessionModes.Dump<PlaySessionMode>());
				return;
			}
			if (!_effect.SupportedEnergyModes.Contains(CurrentEnergyMode))
			{
				ValleRia.Logging.Logger.Debug("Cannot apply '" + this 
					+ "' effect because the current energy consumption mode:"
					+ CurrentEnergyMode 
					+ " is not among the ones supported: "
					+ _effect.SupportedEnergyModes.Dump<EnergyConsumptionMode>());
				return;
			}

			if (!_effect.SupportedTimeModes.Contains(CurrentTimeMode))
			{
				ValleRia.Logging.Logger.Debug("Cannot apply '" + this 
					+ "' effect because the current time mode:"
					+ CurrentTimeMode 
					+ " is not among the ones supported: "
					+ _effect.SupportedTimeModes.Dump<TimeMode>());
				return;
			}

			// Allowed forces the effect. Blocked skips it. Unprocessed lets the subclass roll
			// through CheckRandomPass. Any other value is ignored.
			switch (_precalculatedOdds)
			{
				case RandomUseCalcResult.Allowed:
					ApplyCustom (_effect, true);
					break;
				case RandomUseCalcResult.Blocked:
					Logger.Debug("Blocked perk effect: " + _effect.EffectType + " because its odds have already been pre-calculated and were false.");
					break;
				case RandomUseCalcResult.Unprocessed:
					ApplyCustom (_effect, false);
					break;

			}


		}

		/// <summary>
		/// Applies the effect custom behavior. Implement this method when implementing the actual
		/// effect in the derived class.
		/// </summary>
		/// <param name="_effect">_effect parameter of AbstractEffectExecutor.</param>
		protected abstract void ApplyCustom (AbstractPerkEffect _effect, bool _force);


		/// <summary>
		/// Gets the current play session mode.
		/// </summary>
		protected PlaySessionMode CurrentPlaySessionMode
		{
			get { return m_currentPlaySessionMode;}
		}

		/// <summary>
		/// Derived from session mode: DailyBoost means energy free, and every other mode consumes
		/// energy.
		/// </summary>
		protected EnergyConsumptionMode CurrentEnergyMode {
			get {
				switch (CurrentPlaySessionMode)
				{
					case PlaySessionMode.DailyBoost:
						return EnergyConsumptionMode.EnergyFree;
					default:
						return EnergyConsumptionMode.EnergyConsuming;
				}
			}
		}

		/// <summary>
		/// Read from the difficulty service on each access, not cached at session start.
		/// </summary>
		public TimeMode CurrentTimeMode
		{
			get
			{
				IPlayDifficultyTypeProvider diffProvider = ValleRia.Application.ServicesByType.GetService<IPlayDifficultyTypeProvider>();
				return ZENLALIAConsts.GetPlayTimeMode(diffProvider.CurrentPlayDifficultyType);
			}
		}

		/// <summary>
		/// Gets the previously calculated random use result.
		/// </summary>
		public RandomUseCalcResult RandomUseResult { get { return m_randomUseResult; } }
		
		#region IEffectExecutor implementation

		/// <summary>
		/// Handles the new minigame.
		/// </summary>
		public void HandleNewMinigame ()
		{
			// The precalculated odds reset for each minigame, so a result from one game does not
			// carry into the next.
			m_randomUseResult = RandomUseCalcResult.Unprocessed;
			HandleNewMinigameCustom ();
		}

		/// <summary>
		/// Handles the new session.
		/// </summary>
		public void HandleNewPlaySession ()
		{
			// The random use result is not reset here; it resets only per minigame.
			HandleNewPlaySessionCustom ();
		}
		#endregion

		/// <summary>
		/// Handles the new play session custom. Override in the descendants in case there is some
		/// custom logic to implement.
		/// </summary>
		public virtual void HandleNewPlaySessionCustom ()
		{}

		/// <summary>
		/// Handles the new minigame custom. Override in the descendants in case there is some
		/// custom logic to implement.
		/// </summary>
		public virtual void HandleNewMinigameCustom ()
		{}


		/// <summary>
		/// Checks whether the effect passes its random use rule for a particular index
		/// and stores the result. An effect without a random use rule always passes.
		/// </summary>
		protected bool CheckRandomPass (AbstractPerkEffect _effect, int _index)
		{
			Logger.Debug("Checking RandomUse " + _effect.RandomUse + ", index=" + _index);
			bool passed;
			if (_effect.RandomUse == null)
			{
				passed = true;
			}
			else
			{
				passed = _effect.RandomUse.CheckPass(_index);
			}
			// The outcome is stored, so RandomUseResult can be read back and passed as
			// precalculated odds later.
			m_randomUseResult = PerkUtils.GetRandomUseResult (passed);
			return passed;
		}



		/// <summary>
		/// Checks the random pass for index 0.
		/// </summary>
		/// <param name="_effect">Effect to check the random pass for.</param>
		public bool CheckRandomPass (AbstractPerkEffect _effect)
		{
			// Uses index 0, which is convenient for effects that roll once per game.
			return CheckRandomPass(_effect, 0);
		}


		


	}


}
