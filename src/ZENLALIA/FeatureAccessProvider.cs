/*
 * Defines the game features that can be gated and an interface that reports whether each one is
 * accessible. A caller can ask through the generic IsFeatureAccessible check or through the
 * per-feature properties, which cover every feature except None.
 */
using UnityEngine;

namespace ZENLALIA 
{
	public enum GameFeature
	{
		None,
		FreeEnergy,
		QuickGame,
		DailyBoost,
		CustomWorkout,
		TimedMode,
		RelaxedMode,
		InsaneMode,
		PremiumContent,
		Stats,
	}

	public interface IFeatureAccessProvider
	{
		bool IsFeatureAccessible(GameFeature _feature);
		bool IsFreeEnergyAvailable { get; }
		bool IsQuickGameAccessible { get; }
		bool IsDailyBoostAccessible { get; }
		bool IsCustomWorkoutAccessible { get; }
		bool IsTimedModeAccessible { get; }
		bool IsRelaxedModeAccessible { get; }
		bool IsInsaneModeAccessible { get; }
		bool IsPremiumContentAccessible { get; }
		bool IsStatsAccessible { get; }
	}
}
