/*
 * Runs a scrambled-word multiple-choice round in which one or more options are correct and all of
 * them must be found. DoInitializeGame must run first: it fills a parameters manager with remote
 * config values. Each ResetLevelParams then asks that manager for the level's parameters and
 * copies their right indices into a pending list. The view reports a tap through AnswerSelected,
 * which only chooses how the answer animates. When that animation ends, AnswerAnimated removes the
 * index from the pending list. The round is won once the list is empty, and it is lost on the
 * first wrong answer.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA.Model.Events;

// minigame scrambled words
public class ScrambledWordsGame : MiniGame {

	private ScrambledWordsParametersManager paramManager;
	private Dictionary<int, List<string>> availableWords;
	private ScrambledWordsLevelParams levelParameters;
	/// <summary>
	/// Right indices not yet confirmed by AnswerAnimated. It is refilled on each ResetLevelParams
	/// and emptied one entry at a time as correct answers finish animating.
	/// </summary>
	private List<int> correctIndices = new List<int>();

	public ScrambledWordsGame(ZENLALIA.IDifficultyConfig _difficultyConfig, ZENLALIA.PlaySessionMode _sessionMode, ZENLALIA.IGameCoreVarProvider _varProvider, ZENLALIA.InsaneActivationPolicyType _insanePolicy) 
	: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{}

	public override string GameID{
		get{return "ScrambledWords";}
	}

	protected override void DoInitializeGame(){
		SetupLevel();
	}

	protected override void ResetLevelParams(){
		levelState = GameplayState.KeepPlaying;

		// Level and insane flag must be passed in before UpdatePolicy and Execute, so that the
		// generated parameters match the current stats.
		paramManager.Level = GetStats().Level;
		paramManager.InsaneRound = GetStats().InsaneRound;
		paramManager.UpdatePolicy();

		// The as cast gives null if Execute returns another params type, and the next line would
		// then throw on levelParameters.difficulty.
		levelParameters = paramManager.Execute() as ScrambledWordsLevelParams;

		// The difficulty comes from the generated parameters. calculateDifficulty below only
		// applies the insane-round adjustment on top of it.
		scoreDifficultyParams.levelDifficulty = levelParameters.difficulty;
		calculateDifficulty();

		//saves correct answer indices
		correctIndices.Clear();
		foreach(int item in levelParameters.rightIndex){
			correctIndices.Add(item);
		}
	}

	protected override LevelParams GetCurrentLevelParamsCustom(){
		return levelParameters;
	}

	public override int MultipleChoiceFactor{
		get{
			return 3;
		}
	}

	/// <summary>
	/// Does not compute a base difficulty. ResetLevelParams assigns that from levelParameters
	/// before calling this.
	/// </summary>
	public override void calculateDifficulty(){
		checkAdjustDifficultyForInsaneRound();
	}

	/// <summary>
	/// Each value is read from the variable provider under the key prefixed with ScrambledWords_
	/// and stored under the unprefixed name. The permutations finder is set up only after every
	/// parameter is in place.
	/// </summary>
	private void SetupLevel(){
		//saves parameters from remote config
		paramManager = new ScrambledWordsParametersManager();
		paramManager.SetParam<int>("windows_number", Vars.i.GetInt("ScrambledWords_windows_number"));
		paramManager.SetParam<int>("max_progress", Vars.i.GetInt("ScrambledWords_max_progress"));
		paramManager.SetParam<Range>("total_answers_range", Vars.i.GetRange("ScrambledWords_total_answers_range"));
		paramManager.SetParam<Range>("word_length_range_min", Vars.i.GetRange("ScrambledWords_word_length_range_min"));
		paramManager.SetParam<Range>("word_length_range_max", Vars.i.GetRange("ScrambledWords_word_length_range_max"));
		paramManager.SetParam<Range>("total_distance_range", Vars.i.GetRange("ScrambledWords_total_distance_range"));
		paramManager.SetParam<int>("misplaced_border_letters_min_level", Vars.i.GetInt("ScrambledWords_misplaced_border_letters_min_level"));
		paramManager.SetParam<Range>("misplaced_border_letters_odds_range", Vars.i.GetRange("ScrambledWords_misplaced_border_letters_odds_range"));
		paramManager.SetParam<int>("use_silhouettes_min_level", Vars.i.GetInt("ScrambledWords_use_silhouettes_min_level"));
		paramManager.SetParam<Range>("use_silhouettes_odds_range", Vars.i.GetRange("ScrambledWords_use_silhouettes_odds_range"));
		paramManager.SetParam<int>("flipy_min_level", Vars.i.GetInt("ScrambledWords_flipy_min_level"));
		paramManager.SetParam<Range>("flipy_odds_range", Vars.i.GetRange("ScrambledWords_flipy_odds_range"));
		paramManager.SetParam<int>("maximum_characters_number", Vars.i.GetInt("ScrambledWords_maximum_characters_number"));
		
		paramManager.SetParam<int>("insane_total_answers", Vars.i.GetInt("ScrambledWords_insane_total_answers"));
		paramManager.SetParam<Range>("insane_word_length_range", Vars.i.GetRange("ScrambledWords_insane_word_length_range"));
		paramManager.SetParam<int>("insane_min_word_length", Vars.i.GetInt("ScrambledWords_insane_min_word_length"));
		paramManager.SetParam<int>("insane_total_distance", Vars.i.GetInt("ScrambledWords_insane_total_distance"));
		paramManager.SetParam<float>("insane_misplaced_border_letters_odds", Vars.i.GetFloat("ScrambledWords_insane_misplaced_border_letters_odds"));
		paramManager.SetParam<float>("insane_use_silhouettes_odds", Vars.i.GetFloat("ScrambledWords_insane_use_silhouettes_odds"));
		paramManager.SetParam<float>("insane_flipy_odds", Vars.i.GetFloat("ScrambledWords_insane_flipy_odds"));

		paramManager.SetParam<Range>("total_answers_range_factor", Vars.i.GetRange("ScrambledWords_total_answers_range_factor"));
		paramManager.SetParam<Range>("total_distance_range_factor", Vars.i.GetRange("ScrambledWords_total_distance_range_factor"));
		paramManager.SetParam<Range>("word_length_range_factor", Vars.i.GetRange("ScrambledWords_word_length_range_factor"));
		paramManager.SetParam<float>("use_silhouettes_factor", Vars.i.GetFloat("ScrambledWords_use_silhouettes_factor"));
		paramManager.SetParam<float>("misplaced_border_check_factor", Vars.i.GetFloat("ScrambledWords_misplaced_border_check_factor"));
		paramManager.SetParam<float>("flipy_factor", Vars.i.GetFloat("ScrambledWords_flipy_factor"));

		paramManager.SetupPermutationsFinder();
	}

	/// <summary>
	/// Correctness is tested against levelParameters.rightIndex, not the pending list. The third
	/// event flag is true while more than one correct answer is still pending. With two right
	/// indices, the first pick sees a count of 2 and gets true. Once its animation removes it, the
	/// second pick sees 1 and gets false.
	/// </summary>
	public void AnswerSelected(int index){
		if (levelParameters.rightIndex.Contains(index)){
			if(correctIndices.Count > 1){
				Debug.Log("Answer selected first");
				DispatchEvent( new AnimateAnswer(index, true, true));
			}else{
				Debug.Log("Answer selected second");
				DispatchEvent( new AnimateAnswer(index, true, false));
			}
		}else{
			DispatchEvent( new AnimateAnswer(index, false, false));
		}
	}

	/// <summary>
	/// Removing an index that is not pending leaves the list unchanged, so the win fires only when
	/// the last pending index goes.
	/// </summary>
	public void AnswerAnimated(int index, bool correct){
		if (correct){
			correctIndices.Remove(index);
			if (correctIndices.Count == 0){
				ManageCorrect();
			}
		}else{
			ManageWrong();
		}
	}


	private void ManageCorrect(){
        levelState = GameplayState.KeepPlaying;
		ManageCorrectTouch();
	}

	private void ManageWrong(){
        levelState = GameplayState.Lost;
		ManageWrongTouch();
	}
}
