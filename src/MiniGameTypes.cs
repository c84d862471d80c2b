using System.Collections.Generic;

/// <summary>
/// Catalogue of mini-game name strings, saved-state key names and the numeric ids saved states
/// store in place of names.
/// </summary>
public class MiniGameTypes
{
   
    /// This is used in asset filenames, data file names, the level map, and score keys in Leaderboards.
    /// DO NOT RENAME WITHOUT SEARCHING ALL FILES!!! This should be less confusingly named but it was
    /// too entrenched to change when we made the localized versions.

	public const string GameNameWorkout = "Challenge";

    //Mini-Games
	public const string GameNameAnagram = "Anagram";
	public const string GameNameChaseTheNumbers = "ChaseTheNumbers";
	public const string GameNameDirections = "Directions";
	public const string GameNameLabelIt = "LabelIt";
	public const string GameNameLogicTiles = "LogicTiles";
	public const string GameNameMissingTiles = "MissingTiles";
	public const string GameNameScrollingSilhouettes = "ScrollingSilhouettes";
	public const string GameNameSculpt = "Sculpt";
	public const string GameNameSizeMatters = "SizeMatters";
	public const string GameNameSpeedMatch = "SpeedMatch";
	public const string GameNameTopView = "TopView";
	public const string GameNameWhatHasChanged = "WhatHasChanged";
    public const string GameNameWheelOfColors = "WheelOfColors";
    public const string GameNameWordLength = "WordLength";
    public const string GameNameScrambledWords = "ScrambledWords";

    public const string GameNameSolo        = "Solo";               // Used for Daily Workout
    public const string GameNameMatchingEnds = "MatchingEnds";      // Added for some rolling games

	// Mini-Game State Keys
	public enum gameMode { 
		/// <summary>
		/// Stored numbers; keep 0 for practice and 1 for full so saved modes still read back
		/// correctly.
		/// </summary>
		kMiniGameMode_practice = 0,
		kMiniGameMode_full = 1,
	}
		
	/// <summary>
	/// Key strings for saved mini-game state; changing any text makes previously saved values
	/// unreadable under the new key.
	/// </summary>
	private const string kMiniGame_gameID						= "game";
	private const string kMiniGame_score						= "score";
	private const string kMiniGame_bonus						= "bonus";
	private const string kMiniGame_totalScore					= "total_score";
	private const string kMiniGame_duration						= "duration";
	private const string kMiniGame_hits							= "hits";
	private const string kMiniGame_misses						= "misses";
	private const string kMiniGame_insaneRound					= "insane_round";
	private const string kMiniGame_insaneRoundLevel				= "insane_round_level";

	private const string kMiniGame_mode							= "mode";
	private const string kMiniGame_currentComboLevel			= "current_combo_level";
	private const string kMiniGame_flawless						= "flawless_game";
    private const string kMiniGame_present_newSession          = "presenting_new_session";
    private const string kMiniGame_gameIsOver                   = "GAME_IS_OVER";

    private const string kMiniGameBonusComboLengths             = "combo_lengths";
    private const string kMiniGameBonusComboPoints              = "combo_points";
    private const string kMiniGameBonusComboTime                = "combo_time";

	private const string kMiniGame_MaxProgress					= "max_progress";
	private const string kMiniGame_OutcomeHistory				= "outcome_history";
	private const string kMiniGame_curState						= "cur_state";
	private const string kMiniGame_cheatParams					= "cheat_params";

	// Needed for saved states to retain their game names.
	public enum names{
		/// <summary>
		/// Values are persisted, so append new games at the end and never reorder: SpeedMatch is 1
		/// and each later entry is one more.
		/// </summary>
		SpeedMatch = 1,
		ScrollingSilhouettes,
		Directions,
		TopView,
		ChaseTheNumbers,
		SizeMatters,
		Anagram,
		WordLength,
		Sculpt,
		MissingTiles,
		WhatHasChanged,
		LabelIt,
		LogicTiles,
		WheelOfColors,
        ScrambledWords,
        Solo,
        /// <summary>
        /// The next game added here would get the value 18.
        /// </summary>
        MatchingEnds,
	};

	/// <summary>
	/// Should only contain games that have been integrated for retro games!
	/// </summary>
	public static readonly List<string> AllMiniGames = new List<string>()
	{
		GameNameAnagram,
		GameNameChaseTheNumbers,
		GameNameDirections,
		GameNameLabelIt,
		GameNameLogicTiles,
		GameNameMissingTiles,
		GameNameScrollingSilhouettes,
		GameNameSculpt,
		GameNameSizeMatters,
		GameNameSpeedMatch,
		GameNameTopView,
		GameNameWhatHasChanged,
		GameNameWordLength,
		GameNameWheelOfColors,
        GameNameScrambledWords,
        GameNameSolo,
        GameNameMatchingEnds
	};
}
