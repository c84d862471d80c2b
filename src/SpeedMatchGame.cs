/*
 * Builds each level of a matching game in which items appear in windows that open and close, and
 * the player must touch the items that match a target. DoInitializeGame reads the start and end
 * tuning values once. ResetLevelParams then calls calculateLevelParams, which interpolates counts,
 * chances and durations by level. It picks a target shown as an image, an item name or a category,
 * collects correct and wrong items, and shuffles them into shuffledItems. calculateDifficulty must
 * run afterwards because it scores those results. usedItems and usedCategories are created once
 * and grow across levels, so later targets avoid earlier ones. Touches arrive as indices into
 * shuffledItems, and the level completes when itemsToFind reaches zero.
 */
using System;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Model.Events;
using ValleRia.Core;
using UnityEngine;


public class SpeedMatchGame : MiniGame
{
	/// <summary>
	/// How the target is presented: as the item's picture, as its translated name, or as a category
	/// the correct items belong to.
	/// </summary>
	public enum targetModes
	{
		AS_IMG,
		AS_ITEM_NAME,
		AS_CATEGORY,
	};


	#region VARIABLES
	/// <summary>
	/// Total window count read from config; the opened-window fraction is multiplied by it.
	/// </summary>
	int windows;
	int openedWindows;
	SpeedMatchGame.targetModes target_mode = targetModes.AS_IMG;

	float windowOpenedMinDuration;
	float windowOpenedMaxDuration;
	float windowClosedMinDuration;
	float windowClosedMaxDuration;
	float displayItemTextChance;
	int showSilhouettesChance;

	/// <summary>
	/// Correct touches still needed this level; counts down from correctItemsTotal.
	/// </summary>
	int itemsToFind;
	List<Item> correctItems;
	List<Item> wrongItems;
	List<Item> shuffledItems;



	int CORRECT_ITEMS_START;
	int CORRECT_ITEMS_END;

	int WRONG_ITEMS_START;
	int WRONG_ITEMS_END;

	int SHOW_TARGET_TEXT_LEVEL;
	float SHOW_TARGET_ITEM_NAME_CHANCE_START;
	float SHOW_TARGET_ITEM_NAME_CHANCE_END;
	float SHOW_TARGET_CAT_NAME_CHANCE_START;
	float SHOW_TARGET_CAT_NAME_CHANCE_END;

	int USE_6_WINDOWS_AT_LEVEL;

	float MIN_CLOSED_DUR_START;
	float MIN_CLOSED_DUR_END;
	float MAX_CLOSED_DUR_START;
	float MAX_CLOSED_DUR_END;

	float MIN_OPENED_DUR_START;
	float MIN_OPENED_DUR_END;
	float MAX_OPENED_DUR_START;
	float MAX_OPENED_DUR_END;

	float MAX_OPENED_WINDOWS_START;
	float MAX_OPENED_WINDOWS_END;

	/// <summary>
	/// Category depth for the current target; reset to -1 at the start of each build and only set
	/// in category mode.
	/// </summary>
	int targetResolvingPath;
	int ITEM_CAT_RESOLVING_DEPTH_START;
	int ITEM_CAT_RESOLVING_DEPTH_END;

	string targetText;


	float ROTATE_ITEM_CHANCE_START;
	float ROTATE_ITEM_CHANCE_END;


	float rotateItemsChance;


	float CATEGORY_TIME_MAX_MULTIPLIER;
	/// <summary>
	/// Scales all four window durations; stays 1 except in category mode, and calculateDifficulty
	/// divides it back out.
	/// </summary>
	float timeMultiplier;
	int REPEAT_CAT_IF_POPULATION_MORE_THAN;
	/// <summary>
	/// Category of the previous category-mode target, so the next category pick cannot repeat it
	/// immediately.
	/// </summary>
	AbstractItemTag prevCat = null;
	float DUPLICATE_WRONG_ITEM_CHANCE; // probability of duplicate wrong items popping up

	// cache categories to check them. AVOID REPEATING SAME WORDS
	List<Item> usedItems;
	/// <summary>
	/// Categories already used as targets; small categories are skipped once they appear here.
	/// </summary>
	List<AbstractItemTag> usedCategories;

	AbstractItemTag targetTag;
	int correctItemsTotal;
	int wrongItemsTotal;
	Item targetItem;
	string targetItemId;
	#endregion


	public SpeedMatchGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
        : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{

	}

	public override string GameID
	{
		get { return "SpeedMatch"; }
	}

	protected override void DoInitializeGame()
	{
		usedItems = new List<Item>();
		usedCategories = new List<AbstractItemTag>();
        
		CORRECT_ITEMS_START = Vars.i.GetInt("SpeedMatch_correct_items_start");
		CORRECT_ITEMS_END = Vars.i.GetInt("SpeedMatch_correct_items_end");
		CATEGORY_TIME_MAX_MULTIPLIER = Vars.i.GetFloat("SpeedMatch_catagory_time_max_multiplier");
		WRONG_ITEMS_START = Vars.i.GetInt("SpeedMatch_wrong_items_start");
		WRONG_ITEMS_END = Vars.i.GetInt("SpeedMatch_wrong_items_end");
		SHOW_TARGET_TEXT_LEVEL = Vars.i.GetInt("SpeedMatch_target_show_text_at_level");
		SHOW_TARGET_ITEM_NAME_CHANCE_START = Vars.i.GetFloat("SpeedMatch_target_show_item_text_chance_start");
		SHOW_TARGET_ITEM_NAME_CHANCE_END = Vars.i.GetFloat("SpeedMatch_target_show_item_text_chance_end");
		SHOW_TARGET_CAT_NAME_CHANCE_START = Vars.i.GetFloat("SpeedMatch_target_show_cat_text_chance_start");
		SHOW_TARGET_CAT_NAME_CHANCE_END = Vars.i.GetFloat("SpeedMatch_target_show_cat_text_chance_end");
		USE_6_WINDOWS_AT_LEVEL = Vars.i.GetInt("SpeedMatch_use_6_windows_at_level");
		MAX_OPENED_WINDOWS_START = Vars.i.GetFloat("SpeedMatch_open_windows_start");
		MAX_OPENED_WINDOWS_END = Vars.i.GetFloat("SpeedMatch_open_windows_end");
		ITEM_CAT_RESOLVING_DEPTH_START = Vars.i.GetInt("SpeedMatch_categorization_depth_start");
		ITEM_CAT_RESOLVING_DEPTH_END = Vars.i.GetInt("SpeedMatch_categorization_depth_end");
		ROTATE_ITEM_CHANCE_START = Vars.i.GetFloat("SpeedMatch_rotate_items_chance_start");
		ROTATE_ITEM_CHANCE_END = Vars.i.GetFloat("SpeedMatch_rotate_items_chance_end");
		DUPLICATE_WRONG_ITEM_CHANCE = Vars.i.GetFloat("SpeedMatch_duplicate_wrong_items_chance");
		REPEAT_CAT_IF_POPULATION_MORE_THAN = Vars.i.GetInt("SpeedMatch_min_cat_population_repeat");

		windows = Vars.i.GetInt("SpeedMatch_windows");
	}

	#region DIFFICULTY MANAGEMENT

	/// <summary>
	/// Level generation comes first because calculateDifficulty reads the mode, counts and
	/// durations it produces.
	/// </summary>
	protected override void ResetLevelParams()
	{
		GenerateLevel();

		calculateDifficulty();

		newLevelIsReady = true;
	}

	void GenerateLevel()
	{
		calculateLevelParams();

		newLevelIsReady = true;
	}

	protected override void calculateLevelParams()
	{
		// Counts are interpolated by level and rounded up, so any fractional value adds one more
		// item.
		correctItemsTotal = Mathf.CeilToInt(Interpolation.Interpolate(CORRECT_ITEMS_START, CORRECT_ITEMS_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear));
		wrongItemsTotal = Mathf.CeilToInt(Interpolation.Interpolate(WRONG_ITEMS_START, WRONG_ITEMS_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear));
		ValleRia.Core.SW.Logger.Debug(correctItemsTotal.ToString(), null);
		// Fraction of the windows open at once, on an ease-out curve; it is multiplied by the
		// window count further down.
		var calculatedWindowsOpeningDifficulty = Interpolation.Interpolate(MAX_OPENED_WINDOWS_START, MAX_OPENED_WINDOWS_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.SineOut);
		// Both text chances become whole percentages to compare against a 0 to 99 roll.
		var item_name_chance = (int)(100f * Interpolation.Interpolate(SHOW_TARGET_ITEM_NAME_CHANCE_START, SHOW_TARGET_ITEM_NAME_CHANCE_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.SineOut));
		var cat_name_chance = (int)(100f * Interpolation.Interpolate(SHOW_TARGET_CAT_NAME_CHANCE_START, SHOW_TARGET_CAT_NAME_CHANCE_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.SineOut));

		if (!GetStats().InsaneRound)
		{
			rotateItemsChance = Interpolation.Interpolate(ROTATE_ITEM_CHANCE_START, ROTATE_ITEM_CHANCE_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear);

			bool useSilhouettes = GetStats().Level > Vars.i.GetInt("SpeedMatch_use_silhouetes_after_level");
			// Silhouette chance is a whole percentage, and 0 until the level passes the configured
			// threshold.
			showSilhouettesChance = useSilhouettes ? (int)(getLvlProgressParam(Vars.i.GetRange("SpeedMatch_use_silhouetes_chance")) * 100) : 0;

			// The duration bounds are loaded only in this branch, which is why calculateDifficulty
			// reads the config directly during insane rounds.
			MIN_OPENED_DUR_START = Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_start");
			MIN_OPENED_DUR_END = Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_end");
			MAX_OPENED_DUR_START = Vars.i.GetFloat("SpeedMatch_window_opened_dur_max_start");
			MAX_OPENED_DUR_END = Vars.i.GetFloat("SpeedMatch_window_opened_dur_max_end");

			MIN_CLOSED_DUR_START = Vars.i.GetFloat("SpeedMatch_window_closed_dur_min_start");
			MIN_CLOSED_DUR_END = Vars.i.GetFloat("SpeedMatch_window_closed_dur_min_end");
			MAX_CLOSED_DUR_START = Vars.i.GetFloat("SpeedMatch_window_closed_dur_max_start");
			MAX_CLOSED_DUR_END = Vars.i.GetFloat("SpeedMatch_window_closed_dur_max_end");

			windowOpenedMinDuration = Interpolation.Interpolate(MIN_OPENED_DUR_START, MIN_OPENED_DUR_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear);
			windowOpenedMaxDuration = Interpolation.Interpolate(MAX_OPENED_DUR_START, MAX_OPENED_DUR_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear);
			windowClosedMinDuration = Interpolation.Interpolate(MIN_CLOSED_DUR_START, MIN_CLOSED_DUR_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear);
			windowClosedMaxDuration = Interpolation.Interpolate(MAX_CLOSED_DUR_START, MAX_CLOSED_DUR_END, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear);
		}
		else
		{
			// Insane rounds always allow rotation and take their durations straight from fixed
			// ranges.
			rotateItemsChance = 1f;
			showSilhouettesChance = (int) (Vars.i.GetFloat("SpeedMatch_insane_use_silhouetes_chance") * 100);
			windowOpenedMinDuration = Vars.i.GetRange("SpeedMatch_insane_window_opened_dur_range").min;
			windowOpenedMaxDuration = Vars.i.GetRange("SpeedMatch_insane_window_opened_dur_range").max;
			windowClosedMinDuration = Vars.i.GetRange("SpeedMatch_insane_window_closed_dur_range").min;
			windowClosedMaxDuration = Vars.i.GetRange("SpeedMatch_insane_window_closed_dur_range").max;
		}

		// calculate opened windows
		calculatedWindowsOpeningDifficulty *= windows;
		// Example: a fraction of 0.5 with 6 windows gives 3 opened windows.
		openedWindows = Mathf.RoundToInt(calculatedWindowsOpeningDifficulty);

		correctItems = new List<Item>();
		wrongItems = new List<Item>();

		while (true)
		{
			// cache for path, so we can calculate the timings 
			targetResolvingPath = -1;

			// rolling dice to see which way the speed match should go
			this.target_mode = targetModes.AS_IMG;
			// Below the text level the target is always an image; the picked mode then decides the
			// rest of the build.
			if (GetStats().Level >= SHOW_TARGET_TEXT_LEVEL)
			{
				int rate = UnityEngine.Random.Range(0, 100);

				// With cat 20 and item 30, rolls 0 to 20 give a category, 21 to 50 the item name,
				// and 51 to 99 the image.
				if (rate > cat_name_chance + item_name_chance) { target_mode = targetModes.AS_IMG; }
				else if (rate > cat_name_chance) { target_mode = targetModes.AS_ITEM_NAME; }
				else { target_mode = targetModes.AS_CATEGORY; }
			}

			// build target and correct items
			Item[] prevItemList = null;
			if (target_mode == targetModes.AS_CATEGORY)
			{
				// The depth grows from the text level up to the max-difficulty level and later
				// sets both timeMultiplier and the category score.
				targetResolvingPath = Mathf.RoundToInt(Interpolation.Interpolate(ITEM_CAT_RESOLVING_DEPTH_START, ITEM_CAT_RESOLVING_DEPTH_END, SHOW_TARGET_TEXT_LEVEL, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.Linear));
			}

			if (target_mode == targetModes.AS_IMG || target_mode == targetModes.AS_ITEM_NAME)
			{
				// Image and name targets avoid previously used items, and the pick is added to
				// usedItems right away.
				targetItem = ItemManager.instance.GetRandomItemExcluding(usedItems, true);
				usedItems.Add(targetItem);
				targetText = TextManager.TranslateForWordGames(targetItem.itemId);
				targetTag = null;
			}
			else
			{
				// Keeps drawing tags until one differs from the previous category, has a
				// translation, has items, and, if it has fewer items than the repeat threshold,
				// has not been used before.
				bool repeat = true;
				while (repeat)
				{
					targetTag = ItemManager.instance.GetRandomItemTag();
					if (targetTag == prevCat)
						continue;
					var tempText = targetTag.name;
					var textToCheck = TextManager.TranslateForWordGames("cat_" + tempText);
					if (textToCheck.Equals(TextManager.errorTranslatingWords))
						continue;
					else
						targetText = textToCheck;

					prevItemList = ItemManager.instance.GetAllItemsWithTag(targetTag, true);
					var size = prevItemList.Length;
					if (size == 0)
					{
						continue;
					}
					else
					{
						if (size < REPEAT_CAT_IF_POPULATION_MORE_THAN)
						{
							if (usedCategories.Contains(targetTag))
							{
								continue;
							}
						}
						// The target is one random member of the category; prevItemList keeps all
						// members for the correct-item draws below.
						int index = UnityEngine.Random.Range(0, size);
						var item = prevItemList[index];
						targetItem = item;
						targetItemId = targetItem.itemId;
						usedItems.Add(item);
						prevCat = targetTag;
						if (usedCategories.Contains(targetTag) == false)
						{
							usedCategories.Add(targetTag);
						}
						break;
					}

				}
			}
			// ok we got the target

			// get as many correct touch items as needed and shuffles them in, making sure to only put the same type (img/text) into a target window

			for (int i = 0; i < correctItemsTotal; i++)
			{
				Item correctItem = null;
				// Image or name mode repeats the single target item; category mode draws members
				// at random with replacement, so duplicates can occur.
				if (target_mode == targetModes.AS_IMG || target_mode == targetModes.AS_ITEM_NAME)
				{
					correctItem = targetItem;
				}
				else
				{
					int index = UnityEngine.Random.Range(0, prevItemList.Length);
					correctItem = prevItemList[index];
				}
				correctItems.Add(correctItem);
				if (usedItems.Contains(correctItem) == false)
				{
					usedItems.Add(correctItem);
				}
			}

			// prepare the wrong items
			string targetShapeCat = ItemManager.instance.GetShapeCategory(targetItem.itemId);
			// Wrong items are generated until the configured total is reached.
			while (wrongItems.Count < wrongItemsTotal)
			{
				Item wrongItem;
				// if wrong/duplicate item chance
				int duplicateRoll = UnityEngine.Random.Range(0, 100);
				// After the first wrong item, a roll below the duplicate chance reuses an existing
				// wrong item; a chance of 0.25 gives rolls 0 to 24.
				if (wrongItems.Count > 0 && duplicateRoll < 100f * DUPLICATE_WRONG_ITEM_CHANCE)
				{
					int index = UnityEngine.Random.Range(0, wrongItems.Count);
					wrongItem = wrongItems[index];
				}
				else
				{
					while (true)
					{
						// A fresh wrong item is redrawn while it shares the target tag, falls in
						// the target's shape category, or translates to the same text as the
						// target, so it cannot be mistaken for a correct answer.
						wrongItem = ItemManager.instance.GetRandomItemExcluding(targetItem, true); // we need to exclude not only this item, but all other items with the same tag(category/shape)

						if (wrongItem.tagset.HasTag(targetTag))
						{
							continue;
						}

						if (targetShapeCat != null && targetShapeCat != "" && ItemManager.instance.IsShapeInCategory(wrongItem.itemId, targetShapeCat))
						{
							continue;
						}
						string wrongId = TextManager.TranslateForWordGames(wrongItem.itemId);

						if (wrongId.Equals(targetText) == true)
						{
							continue; // skipping and retrying
						}

						break;
					}
				}
				wrongItems.Add(wrongItem);
			}
			break;
		}
		// merge into one collection and randomize the order
		int totalItems = correctItems.Count + wrongItems.Count;
		List<Item> unsortedItems = new List<Item>(totalItems);
		foreach (var i in correctItems)
		{
			unsortedItems.Add(i);
		}
		foreach (var i in wrongItems)
		{
			unsortedItems.Add(i);
		}

		// Text display for items is turned off for every level built here.
		this.displayItemTextChance = 0f;

		timeMultiplier = 1f;
		if (target_mode == targetModes.AS_CATEGORY)
		{
			// INTERPOLATE BETWEEN 1 - CATEGORY_TIME_MAX_MULTIPLIER
			timeMultiplier = Interpolation.Interpolate(1f, CATEGORY_TIME_MAX_MULTIPLIER, ITEM_CAT_RESOLVING_DEPTH_START, ITEM_CAT_RESOLVING_DEPTH_END, targetResolvingPath, Interpolation.type.Linear);
		}

		windowOpenedMinDuration = windowOpenedMinDuration * timeMultiplier;
		windowOpenedMaxDuration = windowOpenedMaxDuration * timeMultiplier;
		windowClosedMinDuration = windowClosedMinDuration * timeMultiplier;
		windowClosedMaxDuration = windowClosedMaxDuration * timeMultiplier;

		// Shuffles a list of indices and then reads the merged items through it, so correct and
		// wrong items end up mixed in random order.
		int[] shuffledIndices = new int[totalItems];
		for (int i = 0; i < totalItems; i++)
		{
			shuffledIndices[i] = i;
		}
		AppCommon.ShuffleIntArray(shuffledIndices);

		shuffledItems = new List<Item>(shuffledIndices.Length);
		for (int i = 0; i < totalItems; i++)
		{
			int index = shuffledIndices[i];
			shuffledItems.Add(unsortedItems[index]);
		}

		// The countdown starts at the number of correct items, including repeats of the same item.
		itemsToFind = correctItemsTotal;
		newLevelIsReady = true;
	}

	/// <summary>
	/// Calculates output difficulty.
	/// </summary>
	public override void calculateDifficulty()
	{

		scoreDifficultyParams.levelDifficulty = 0f;
		// Presentation score: 0.05 for an image, 0.1 for a name, and 0.15 to 0.35 for a category,
		// rising with depth on an ease-in curve.
		float dur_or_depth_score = 0.05f;
		if (this.target_mode == SpeedMatchGame.targetModes.AS_ITEM_NAME)
		{
			dur_or_depth_score = 0.1f;
		}

		if (this.target_mode == targetModes.AS_CATEGORY)
		{
			dur_or_depth_score = Interpolation.Interpolate(0.15f,
				0.35f,
				ITEM_CAT_RESOLVING_DEPTH_START,
				ITEM_CAT_RESOLVING_DEPTH_END,
				this.targetResolvingPath,
				Interpolation.type.SineIn);
		}

		// The window count maps 4 to 6 onto 0.02 to 0.1; 5 windows give 0.06.
		float windows_score = Interpolation.Interpolate(0.02f, 0.1f, 4, 6, this.windows, Interpolation.type.Linear);
		// The opened-window bounds are the start and end fractions times 4 and 6 windows.
		float opened_windows_score = Interpolation.Interpolate(0.02f, 0.1f, MAX_OPENED_WINDOWS_START * 4f, MAX_OPENED_WINDOWS_END * 6f, this.openedWindows, Interpolation.type.Linear);

		float dur_score;
		if (!GetStats().InsaneRound)
		{
			// Midpoint of the open duration with the category multiplier divided out; min 1.5 and
			// max 4.5 with a multiplier of 1.5 give 3 / 1.5 = 2.
			float avg_dur = ((this.windowOpenedMaxDuration - this.windowOpenedMinDuration) / 2 + this.windowOpenedMinDuration) / this.timeMultiplier;
			float avg_min_dur = ((MAX_OPENED_DUR_START - MIN_OPENED_DUR_START) / 2f + MIN_OPENED_DUR_START);
			float avg_max_dur = ((MAX_OPENED_DUR_END - MIN_OPENED_DUR_END) / 2f + MIN_OPENED_DUR_END);

			dur_score = Interpolation.Interpolate(0.05f, 0.2f, avg_min_dur, avg_max_dur, avg_dur, Interpolation.type.SineIn);
		}
		else
		{
			float avg_dur = ((this.windowOpenedMaxDuration - this.windowOpenedMinDuration) / 2 + this.windowOpenedMinDuration) / this.timeMultiplier;
			// Reads the start and end bounds from config because the fields holding them are
			// filled only on normal levels.
			float avg_min_dur = ((Vars.i.GetFloat("SpeedMatch_window_opened_dur_max_start") - Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_start")) / 2f + Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_start"));
			float avg_max_dur = ((Vars.i.GetFloat("SpeedMatch_window_opened_dur_max_end") - Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_end")) / 2f + Vars.i.GetFloat("SpeedMatch_window_opened_dur_min_end"));

			dur_score = Interpolation.Interpolate(0.05f, 0.2f, avg_min_dur, avg_max_dur, avg_dur, Interpolation.type.SineIn);
		}
		// Rotation chance maps onto 0 to 0.1 between its start and end values.
		float effects_score = Interpolation.Interpolate(0f, 0.1f, ROTATE_ITEM_CHANCE_START, ROTATE_ITEM_CHANCE_END, this.rotateItemsChance, Interpolation.type.Linear);

		float correct_score = Interpolation.Interpolate(0.02f, 0.1f, CORRECT_ITEMS_START, CORRECT_ITEMS_END, this.correctItemsTotal, Interpolation.type.Linear);

		float wrong_score = Interpolation.Interpolate(0.01f, 0.05f, WRONG_ITEMS_START, WRONG_ITEMS_END, this.wrongItemsTotal, Interpolation.type.Linear);

		// The total difficulty is the plain sum of the seven component scores.
		scoreDifficultyParams.levelDifficulty += dur_or_depth_score;

		scoreDifficultyParams.levelDifficulty += windows_score;

		scoreDifficultyParams.levelDifficulty += opened_windows_score;

		scoreDifficultyParams.levelDifficulty += dur_score;

		scoreDifficultyParams.levelDifficulty += effects_score;

		scoreDifficultyParams.levelDifficulty += correct_score;

		scoreDifficultyParams.levelDifficulty += wrong_score;
	}

	#endregion

	#region EVENTS MANAGEMENT

	public void TouchAtLocations(IList<int> indices)
	{
		for (int i = 0; i < indices.Count; i++)
		{
			ManageTouchAt(indices[i]);
		}
	}

	/// <summary>
	/// Correctness is decided by whether the touched item is in correctItems, so every index
	/// holding that item counts as correct.
	/// </summary>
	public void ManageTouchAt(int index)
	{
		var item = shuffledItems[index];
		if (correctItems.Contains(item))
			ManageCorrectTouchAt(index);
		else
			ManageWrongTouchAt(index);
	}

	void ManageCorrectTouchAt(int index)
	{
		levelState = GameplayState.KeepPlaying;
		// Each correct touch triggers the partial-answer handling; only the touch that brings the
		// count to zero completes the answer.
		itemsToFind--;

		HandlePartialCorrectAnswer();

		if (itemsToFind == 0)
		{
			// The final correct touch sends CorrectAnswer and the shared completion handling;
			// earlier ones send CorrectAnswerWithSound.
			DispatchEvent(new CorrectAnswer(index));

			{
				ManageCorrectTouch();
			}
		}
		else
		{
			DispatchEvent(new CorrectAnswerWithSound(index));
		}
	}

	/// <summary>
	/// A wrong touch runs the shared wrong handling and then dispatches a WrongAnswer event for
	/// that index.
	/// </summary>
	void ManageWrongTouchAt(int index)
	{
		ManageWrongTouch();
		DispatchEvent(new WrongAnswer(index));
	}

	#endregion



	/// <summary>
	/// Copies the values built by calculateLevelParams into the parameter object; the durations
	/// already include the category multiplier.
	/// </summary>
	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		SpeedMathLevelParams par = new SpeedMathLevelParams();

		par.openedWindows = openedWindows;
		par.targetItem = targetItem;
		par.targetText = targetText;

		par.windowOpenedMinDuration = windowOpenedMinDuration;
		par.windowOpenedMaxDuration = windowOpenedMaxDuration;
		par.windowClosedMinDuration = windowClosedMinDuration;
		par.windowClosedMaxDuration = windowClosedMaxDuration;

		par.rotateItemsChance = rotateItemsChance;

		par.displayItemTextChance = displayItemTextChance;
		par.showSilhouettesChance = showSilhouettesChance;

		par.target_mode = target_mode;

		// Flipping the target is allowed only above the configured level.
		par.allowInvert = GetStats().Level > Vars.i.GetInt("SpeedMatch_flip_target_after_level");

		par.correctItems = correctItems;
		par.shuffledItems = shuffledItems;

		par.target_mode = target_mode;

		return par;
	}
}
