/*
 * Runs a round where silhouettes scroll in rows and the player taps the current target shape each
 * time it appears. At initialisation, a set of items with unique shapes is drawn once and sent to
 * the view. The first few of those items become targets, taken in turn on each level and wrapping
 * back to the first. setDifficulty sets the row, speed, rotation and target-count fields, either
 * from level progress or from insane-round config. GetCurrentLevelParamsCustom then packs those
 * fields into a params object. Touches pass through TouchAtItems, which counts targetsPlaced down
 * until the level is won, or ends it on a wrong item.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA.Model.Events;

public class ScrollingSilhouettesGame : MiniGame
{

	#region Vars

    /// <summary>
    /// Position in allTargetItems of the target for the next level. It always points at a valid
    /// index after ResetLevelParams.
    /// </summary>
    int currentTargetItemIndex;
	bool useFixedRotations;
	bool useContinousRotations;
	Item targetItem;
	/// <summary>
	/// Every item shown in the rows. allTargetItems is its first total_target_items entries.
	/// </summary>
	List<Item> allItems;
	List<Item> allTargetItems;

	#endregion Vars

	#region Init

    public ScrollingSilhouettesGame(ZENLALIA.IDifficultyConfig _difficultyConfig, ZENLALIA.PlaySessionMode _sessionMode, ZENLALIA.IGameCoreVarProvider _varProvider, ZENLALIA.InsaneActivationPolicyType _insanePolicy) 
    : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy){}

	public override string GameID{
		get{return "ScrollingSilhouettes";}
	}

    protected override void DoInitializeGame(){
        PickRandomItems();

		DispatchEvent( new ScrollingSilhouettesSetItems(allItems) );
    }

	void PickRandomItems ()
	{
		int totalTargetItems = Vars.i.GetInt("ScrollingSilhouettes_total_target_items");
		int totalSpriteSheetItems = Vars.i.GetInt("ScrollingSilhouettes_total_spritesheet_items");
		allTargetItems = new List<Item>(totalTargetItems);
		allItems = new List<Item>(totalSpriteSheetItems);

		// Assumes total_target_items is no larger than the number of items returned, since targets
		// are indexed straight from this array.
		Item[] randomItems = ItemManager.instance.GetRandomItemsWithUniqueShape(totalSpriteSheetItems);

		//add the selected all items
		allItems.AddRange(randomItems);

		//pick up the items for targets
		for (int i = 0; i < totalTargetItems; i++) {
			allTargetItems.Add(randomItems[i]);
		}

		currentTargetItemIndex = 0;
	}

	#endregion Init

    protected override void ResetLevelParams(){
		// Cleared before setDifficulty, which is the only place that turns the rotation flags back
		// on.
		useFixedRotations = false;
		useContinousRotations = false;

		setDifficulty();

		// Uses the index, then advances it. With 3 targets the levels use items 0, 1, 2, 0, 1 and
		// so on.
		targetItem = allTargetItems[currentTargetItemIndex++];

		if(currentTargetItemIndex >= allTargetItems.Count){
			currentTargetItemIndex = 0;
		}

        newLevelIsReady = true;
    }

	/// <summary>
	/// A fresh object is built on each call, and allowInvert is re-rolled each time, so two calls
	/// for the same level can disagree on it.
	/// </summary>
	protected override LevelParams GetCurrentLevelParamsCustom(){
		ScrollingSilhouettesLevelParams currentLevelParams = new ScrollingSilhouettesLevelParams();
		currentLevelParams.useFixedRotations = useFixedRotations;
		currentLevelParams.useContinousRotations = useContinousRotations;
		currentLevelParams.maxItemTypesPerRow = this.maxItemTypesPerRow;
		currentLevelParams.maximumSpeed = this.maximumSpeed;
		currentLevelParams.minimumSpeed = this.minimumSpeed;
		currentLevelParams.tileRows = this.tileRows;
		currentLevelParams.levelTargets = this.levelTargets;
		currentLevelParams.rotatedItemsPecentage = this.rotatedItemsPecentage;
		currentLevelParams.rotationSpeed = this.rotationSpeed;
		currentLevelParams.flipScrollingItems = this.flipScrollingItems;
		currentLevelParams.targetItem = targetItem;
		currentLevelParams.allItems = allItems;
		currentLevelParams.itemScaleRange = this.itemScaleRange;

		//improve the difficulty level introducing the items inverted in the game
		int flipAfterLevel = Vars.i.GetInt("ScrollingSilhouettes_flip_target_after_level");
		bool allowInvert = GetStats().Level > flipAfterLevel;
		//calculate the odds of this flipping a propbability that increases the further the user progress the level
		if( allowInvert ){ 
			// The progress passed in is the number of levels past the threshold. With a threshold
			// of 5 at level 8 it is 3.
			float odds = getLvlProgressParam( Vars.i.GetRange("ScrollingSilhouettes_flip_target_odds_range"), (GetStats().Level - flipAfterLevel) );
			// Random.Range with floats can return 1.0, so even an odds value of 1 leaves a slight
			// chance of no inversion.
			allowInvert = Random.Range(0.0f, 1.0f) < odds;
		}
		currentLevelParams.allowInvert = allowInvert;

		return currentLevelParams;
	}

	#region Manage Touches

	/// <summary>
	/// The partial-correct handler runs for every target and the full correct handler only for the
	/// last. The view is notified before the level-complete handling.
	/// </summary>
	public void ManageCorrectTouchAtItem(ScrollingItem sItem){
		targetsPlaced--;
		HandlePartialCorrectAnswer();

		DispatchEvent( new ScrollingSilhouettesCorrectItem(sItem) );

		if(targetsPlaced == 0){
			ManageCorrectTouch();
		}
	}
		
	public void ManageWrongTouchAtItem(ScrollingItem sItem){
		ManageWrongTouch();

		DispatchEvent( new ScrollingSilhouettesWrongItem(sItem) );
	}

	#endregion Manage Touches

	public int GetRemainingItems()
	{
		return targetsPlaced;
	}

	public int GetTotalItems()
	{
		return levelTargets;
	}

	#region Difficulty

    #region Variables

	/// <summary>
	/// Per-level settings written by setDifficulty and read by GetCurrentLevelParamsCustom and
	/// calculateDifficulty.
	/// </summary>
	int tileRows;
	int maxItemTypesPerRow;
	Range itemScaleRange;
	float minimumSpeed;
	float maximumSpeed;
	float rotatedItemsPecentage;
	float rotationSpeed;
	bool flipScrollingItems;

	/// <summary>
	/// levelTargets is the level's total number of targets. targetsPlaced counts down from it as
	/// targets are hit.
	/// </summary>
	int levelTargets;
	int targetsPlaced;

	#endregion Variables

	protected override void setDifficulty ()
	{
		if( !GetStats().InsaneRound ){
			Range tileRowsRange = Vars.i.GetRange("ScrollingSilhouettes_item_rows_range");
			// Rows and items per row are rounded to whole numbers. Speeds are also rounded with
			// Mathf.Round, but they stay floats.
			tileRows = Mathf.RoundToInt( getLvlProgressParam(tileRowsRange) );

			itemScaleRange = Vars.i.GetRange("ScrollingSilhouettes_item_scale_range");

			useFixedRotations = GetStats().Level >= Vars.i.GetInt("ScrollingSilhouettes_introduce_fixed_rotation_lvl");
			useContinousRotations = GetStats().Level >= Vars.i.GetInt("ScrollingSilhouettes_introduce_constant_rotation_lvl");

			//Items Per Row
			Range itemsPerRowRange = Vars.i.GetRange("ScrollingSilhouettes_items_per_row_range");
			maxItemTypesPerRow = Mathf.RoundToInt( getLvlProgressParam(itemsPerRowRange) );

			//Speed
			Range minSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_row_min_speed_range");
			Range maxSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_row_max_speed_range");
			minimumSpeed = Mathf.Round( getLvlProgressParam(minSpeedRange) );
			maximumSpeed = Mathf.Round( getLvlProgressParam(maxSpeedRange) );

			//Target Items
			Range targetItemsRange = Vars.i.GetRange("ScrollingSilhouettes_target_items");
			Range targetItemsExtraRange = Vars.i.GetRange("ScrollingSilhouettes_target_items_extra");
			// Get a number from 0 to the top value of the range and add that to the total items in a level
			int differenceInTargets = Mathf.RoundToInt(getLvlProgressParam(targetItemsExtraRange));
			// The integer Random.Range excludes its upper bound, so a difference of 3 adds 0, 1 or
			// 2, and a difference of 0 adds nothing.
			int randomExtraTargets = Random.Range(0, differenceInTargets);

			levelTargets = Mathf.RoundToInt( getLvlProgressParam(targetItemsRange) ) + randomExtraTargets;

			//Rotation
			rotatedItemsPecentage = Vars.i.GetFloat("ScrollingSilhouettes_max_rotation_percent");
			rotationSpeed = Vars.i.GetFloat("ScrollingSilhouettes_max_rotation");

			flipScrollingItems = false;
		}else{ //set insane round
			// The insane round uses fixed or random config values instead of level progress, and
			// it always enables both rotation kinds and flipping.
			tileRows = Vars.i.GetInt("ScrollingSilhouettes_insane_item_rows");
			itemScaleRange = Vars.i.GetRange("ScrollingSilhouettes_insane_item_scale_range");

			useFixedRotations = true;
			useContinousRotations = true;

			//Items Per Row
			Range itemsPerRowRange = Vars.i.GetRange("ScrollingSilhouettes_insane_items_per_row_range");
			maxItemTypesPerRow = itemsPerRowRange.RandomValueInt();

			//Speed
			Range minSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_insane_row_min_speed_range");
			Range maxSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_insane_row_max_speed_range");

			// Passes a random integer from 0 to 99 with 99 as the span, so each insane level picks
			// its speed anywhere in the configured range.
			minimumSpeed = minSpeedRange.InterpolateRange(99f, Random.Range(0, 100));
			maximumSpeed = maxSpeedRange.InterpolateRange(99f, Random.Range(0, 100));

			//Target Items
			Range targetItemsRange = Vars.i.GetRange("ScrollingSilhouettes_insane_target_items");
			levelTargets = targetItemsRange.RandomValueInt();

			//Rotation
			rotatedItemsPecentage = Vars.i.GetFloat("ScrollingSilhouettes_insane_max_rotation_percent");
			rotationSpeed = Vars.i.GetFloat("ScrollingSilhouettes_insane_max_rotation");

			flipScrollingItems = true;
		}

		//Target targets must be set at the end here, to override the counter
		targetsPlaced = levelTargets;

		// Must follow the assignments above, because the score factors are built from the fields
		// just set.
		calculateDifficulty();
	}

	/// <summary>
	/// Adds four factors. The target count maps from 0.1 down to 0.035 across the target range, so
	/// more targets lower this part. On-screen item count, row count and average speed each map
	/// from 0.05 up to 0.25 with a SineIn curve. In an insane round only the target range switches
	/// to the insane config, while the others are still measured against the normal ranges.
	/// </summary>
	public override void calculateDifficulty(){
        float levelTotalItemsFactor, levelItemsPerRowFactor, levelItemsRowsFactor, levelRowSpeedFactor;

		Range itemRowsRange = Vars.i.GetRange("ScrollingSilhouettes_item_rows_range");
		Range maxItemsPerRowRange = Vars.i.GetRange("ScrollingSilhouettes_items_per_row_range");
		Range minSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_row_min_speed_range");
		Range maxSpeedRange = Vars.i.GetRange("ScrollingSilhouettes_row_max_speed_range");
		Range remainingTargets = GetStats().InsaneRound ? Vars.i.GetRange("ScrollingSilhouettes_insane_target_items") : Vars.i.GetRange("ScrollingSilhouettes_target_items");
		
		//ITEMS TOTAL
        levelTotalItemsFactor = Interpolation.Interpolate(0.1f, 0.035f, remainingTargets.min, remainingTargets.max, levelTargets, Interpolation.type.Linear);

        //ITEMS PER ROW
		float minItemsOnScreen = maxItemsPerRowRange.min * itemRowsRange.min;
		// With rows 2 to 4 and 3 to 6 items per row, the bounds are 6 and 24, and a level with 3
		// rows of 4 items sits at 12.
		float maxItemsOnScreen = maxItemsPerRowRange.max * itemRowsRange.max;
		float itemsOnScreen = tileRows * maxItemTypesPerRow;
		levelItemsPerRowFactor = Interpolation.Interpolate(0.05f, 0.25f, minItemsOnScreen, maxItemsOnScreen, itemsOnScreen, Interpolation.type.SineIn);

		//ROWS
		float itemRowsRangeMin = itemRowsRange.min;
		float itemRowsRangeMax = itemRowsRange.max;
		levelItemsRowsFactor = Interpolation.Interpolate(0.05f, 0.25f, itemRowsRangeMin, itemRowsRangeMax, tileRows, Interpolation.type.SineIn);

		//ITEM SPEED
		float minSpeedMin = minSpeedRange.min;
		float maxSpeedMax = maxSpeedRange.max;
		// The speed factor places the average of the row minimum and maximum between the lowest
		// configured minimum and the highest configured maximum.
		float averageSpeed = (minimumSpeed + maximumSpeed) / 2f;
		levelRowSpeedFactor = Interpolation.Interpolate(0.05f, 0.25f, minSpeedMin, maxSpeedMax, averageSpeed, Interpolation.type.SineIn);
		
		//FINAL
		scoreDifficultyParams.levelDifficulty = 0;
		scoreDifficultyParams.levelDifficulty += levelTotalItemsFactor;
		scoreDifficultyParams.levelDifficulty += levelItemsPerRowFactor;
		scoreDifficultyParams.levelDifficulty += levelItemsRowsFactor;
		scoreDifficultyParams.levelDifficulty += levelRowSpeedFactor;

		checkAdjustDifficultyForInsaneRound();
	}

	#endregion Difficulty

	#region GameSimulation

	/// <summary>
	/// Only one item per touch is judged. Any match on the target (by equality on item) wins over
	/// non-matching items under the finger. With no match, only the first item counts as a wrong
	/// touch, and a null first item is ignored.
	/// </summary>
	public void TouchAtItems(List<ScrollingItem> items){
		foreach(ScrollingItem item in items){
			
			if(item.item == targetItem){
				ManageCorrectTouchAtItem(item);
				return;
			}
		}

		if(items.Count == 0)
			return;

		ScrollingItem sItem = items[0];

		if(sItem != null)
			ManageWrongTouchAtItem(sItem);
	}

	#endregion

    /// <summary>
    /// Clears the flag that ResetLevelParams sets once a new level is prepared.
    /// </summary>
    void FreeVarsForNextLevel(){
		if( newLevelIsReady ){
            newLevelIsReady = false;	
		}
    }

	/// <summary>
	/// Runs the countdown one target at a time so that the partial-correct handling runs once per
	/// remaining target, as it does for real touches, but no item events are sent. If targetsPlaced
	/// is already 0, it goes straight to the correct handling.
	/// </summary>
	public void OnSimulateCorrectAnswer(){
		while (targetsPlaced > 0){
			targetsPlaced--;
			HandlePartialCorrectAnswer();
		}

		ManageCorrectTouch();
	}
}
