/*
 * Holds the string constants for level and panel names, plus two helpers that turn them into
 * display or short forms.
 */
using System;
using UnityEngine;
using ZENLALIA;

namespace ZENLALIA
{
	/// <summary>
	/// Level constants hold the names used to load levels, and several differ from their member
	/// names, e.g. QuickGame is FreePlayMenuScene and Workout is ChallengeMenuScene.
	/// </summary>
	public static class LevelName
	{
		public const string MainMenu = "MainMenu";
		public const string QuickGame = "FreePlayMenuScene";
		public const string ResultsScreen = "ResultsScreenScene";
		public const string ChallengeResults = "ChallengeResultsScene";
		public const string FreePlayResults = "FreePlayResultsScene";
		public const string Workout = "ChallengeMenuScene";
		public const string GameDescription = "GameDescriptionScene";
		public const string Options = "SettingsScene";
		public const string Store = "StoreScene";
		public const string DailyBoost = "DailyBoostScene";
		public const string MinigameInstructions = "MinigameInstructions";
		public const string PauseMenu = "PauseMenu";
		
		/// <summary>
		/// Maps a level name to the name reported for analytics in Scenes.GoToScene. The results
		/// cases also accept the root object names from SceneObjectNameProvider, so
		/// "ChallengeResultsScene" and "ResultsScreenChallenge" both give "CompositeResults". Any
		/// other name, including ResultsScreen's "ResultsScreenScene", is returned unchanged.
		/// </summary>
		public static string GetPrettyName(string _sceneName)
		{
			if (_sceneName == LevelName.QuickGame)  
			{
				return "QuickGameSelection";
			}
			else if (_sceneName == LevelName.ChallengeResults || _sceneName == "ResultsScreenChallenge")
			{
				return "CompositeResults";
			}
			else if (_sceneName == LevelName.FreePlayResults || _sceneName == "ResultsScreenFreePlay")
			{
				return "SingleGameResults";
			}
			else if (_sceneName == LevelName.Workout)
			{
				return "CustomWorkoutSelection";
			}
			else 
			{
				return _sceneName;
			}
		}
	}
	
	/// <summary>
	/// Panel constants are panel identifiers; most end in "Panel", but MinigameStats, PlaySubmenu,
	/// DailyRewards and Credits don't.
	/// </summary>
	public static class PanelName
	{
		public const string EnergyPanel = "EnergyPanel";
		public const string HeartShopPanel = "HeartsPanel";
		public const string TokensPanel = "TokensPanel";
		public const string GameModesPanel = "GameModesPanel";
		public const string UpgradesPanel = "UpgradesPanel";
		public const string ProfilePanel = "ProfilePanel";
		public const string MinigameStatsPanel = "MinigameStats";
		public const string PetbotsPanel = "PetbotsPanel";
		public const string PetbotInfoPanel = "PetbotInfoPanel";
		public const string SocialPanel = "SocialPanel";
		public const string PetbotPromoPanel = "PetbotPromoPanel";
		public const string WhatsNewPanel = "WhatsNewPanel";
		public const string RateUsUpsellPanel = "RateUsUpsellPanel";
		public const string SurveyUpsellPanel = "SurveyUpsellPanel";
		public const string SignInPanel = "SignInPanel";
		public const string GenericRewardPanel = "GenericRewardPanel";
		public const string MeetTheTeamPanel = "MeetTheTeamPanel";
		public const string FreeEnergyPromoPanel = "FreeEnergyPromoPanel";
		public const string DoubleTokensPromoPanel = "DoubleTokensPromoPanel";
		public const string Unlucky13PromoPanel = "Unlucky13PromoPanel";
		public const string LevelUpPanel = "LevelUpPanel";
		public const string MainMenuPlaySubmenu = "PlaySubmenu";
		public const string DailyRewards = "DailyRewards";
		public const string Credits = "Credits";
		public const string DailyBoostUpsellPanel = "DailyBoostUpsellPanel";
		public const string RelaxedUpsellPanel = "RelaxedUpsellPanel";
		public const string EternalHeartUpsellPanel = "EternalHeartUpsellPanel";
		public const string StatsUpsellPanel = "StatsUpsellPanel";
		public const string EnergyExpansionUpsellPanel = "EnergyExpansionUpsellPanel";
		public const string EnergyGeneratorUpsellPanel = "EnergyGeneratorUpsellPanel";
		public const string MonthlyPassUpsellPanel = "MonthlyPassUpsellPanel";
		public const string CreateAccountPanel = "CreateAccountPanel";
		public const string LuckySpinPanel = "LuckySpinPanel";
		public const string StarterPackOfferPanel = "StarterPackOfferPanel";
		
		public static string GetShortName(string _panelID)
		{
			// Removes every occurrence of "Panel", not just a suffix: "HeartsPanel" becomes
			// "Hearts" and "MinigameStats" is unchanged. The match is case-sensitive, and a null
			// id throws.
			return _panelID.Replace("Panel", string.Empty);
		}
	}
}
