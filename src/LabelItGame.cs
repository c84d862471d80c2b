/*
 * Runs a word-picking round in which the player matches an item to its translated name among an
 * even number of buttons. At game start each item seed gets its translated name, and canUse marks
 * names that are short enough and not shared with an earlier usable item. Each level builds the
 * button list from shuffled short names, picks a usable target, marks it used and injects it if
 * absent, remembering its button index. GetCurrentLevelParamsCustom translates the buttons and may
 * flip the target, and touches are judged by button index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

public class LabelItGame : MiniGame
{
	// MC
	private int shownChoices; // from difficulty params

	/// <summary>
	/// Item seeds shown on the buttons; a button index is an index into this array.
	/// </summary>
	private int[] chosenIds;	// the items ids

	// Game Specific
	private int maxItemNameLength;	// easier to read and identify
	private int totalItems; // get from ItemManager
	/// <summary>
	/// Translated name per item seed, built once at init.
	/// </summary>
	private List<string> itemLeemas;
	private bool[] canUse;	// to avoid duplicate labels & eliminate items that are too long

	/// <summary>
	/// correctIndex is the button index of the target, and globalIndex is the target's seed.
	/// </summary>
	private int correctIndex;
	private int globalIndex;

	/// <summary>
	/// True in normal rounds and false in insane rounds, passed through to the level params.
	/// </summary>
	private bool willRevealObj;

	public LabelItGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override String GameID
	{
		get { return "LabelIt"; }
	}

	protected override void DoInitializeGame()
	{ 
        maxItemNameLength = Vars.i.GetInt("LabelIt_max_name_length");

        totalItems = ItemManager.instance.GetAllItemIDs().Count;

        itemLeemas = new List<string>(totalItems);

        for (int i = 0; i < totalItems; i++)
        {
            itemLeemas.Add(TextManager.TranslateForWordGames(ItemManager.instance.GetItemBySeed(i).itemId));
        }

        canUse = new bool[totalItems];
        for (int i = 0; i < totalItems; i++)
        {
            string iLeema = itemLeemas[i];
            if (iLeema.Length > maxItemNameLength)
            {
                canUse[i] = false;
                continue;
            }
            else
            {
                // isDuplicate stays true when no earlier usable item has the same name, and only
                // then is the item marked usable. For the names cat, dog, cat, the flags are true,
                // true, false.
                bool isDuplicate = true;
                for (int j = 0; j < i; j++)
                {
                    if (canUse[j])
                    {
                        string jLeema = itemLeemas[j];
                        if (iLeema.Equals(jLeema))
                        {
                            canUse[i] = false;
                            isDuplicate = false;
                            break;
                        }
                    }
                }

                if (!isDuplicate)
                {
                    continue;
                }
                else
                {
                    canUse[i] = true;  // OK to use this item
                }
            }

        }
	}

	/// <summary>
	/// Rounds the configured button count down to an even number. For example, 5.7 gives 4 and 6.0
	/// gives 6.
	/// </summary>
	protected override void setDifficulty()
	{
		if (!GetStats().InsaneRound)
		{
			Range amount = Vars.i.GetRange("LabelIt_buttons_range");
			
			float realValue = getLvlProgressParam(amount);
			shownChoices = 2 * Mathf.FloorToInt(realValue / 2f);			// always even!

			willRevealObj = true;
		}
		else
		{
			Range amount = Vars.i.GetRange("LabelIt_insane_buttons_range");
			
			float realValue = getLvlProgressParam(amount);
			shownChoices = 2 * Mathf.FloorToInt(realValue / 2f);			// always even!

			willRevealObj = false;
		}
	}

	private void AddInvalidItem(Item item)
	{
	    int seed = ItemManager.instance.GetItemSeedById(item.itemId);
        canUse[seed] = false;
	}

	protected override void ResetLevelParams()
	{
		setDifficulty();

		int [] arrayFiller = new int[totalItems];
		for (int i = 0; i < totalItems; i++)
		{
			arrayFiller[i] = i;
		}

		// Shuffling the seeds randomises both which names are collected and their button order.
		AppCommon.ShuffleIntArray(arrayFiller);
        
		List<int> itemsWithShortLeema = new List<int>(arrayFiller.Length);
		for (int i = 0; i < totalItems; i++)
		{
		    string leema = itemLeemas[arrayFiller[i]];
		    Item item = ItemManager.instance.GetItemBySeed(arrayFiller[i]);
			// Requires names strictly shorter than the maximum, while init allows equal length. A
			// name of exactly maximum length can be the target but is not collected here.
			if (leema.Length < maxItemNameLength && canUse[arrayFiller[i]])
			{
				itemsWithShortLeema.Add(arrayFiller[i]);
			}
		}

		// Pads with short names, usable or not, until enough buttons exist. The name check also
		// stops a seed already in the list from being added again.
		for (int i = 0; i < totalItems && itemsWithShortLeema.Count < shownChoices; i++)
		{
			int seed = arrayFiller[i];
			if (itemLeemas[seed].Length < maxItemNameLength && !itemsWithShortLeema.Exists(s => itemLeemas[s].Equals(itemLeemas[seed])))
			{
				itemsWithShortLeema.Add(seed);
			}
		}

		// The list must hold at least shownChoices entries, or the copy below indexes past its
		// end.
		chosenIds = new int[shownChoices];

		for (int i = 0; i < shownChoices; i++)
		{
			chosenIds[i] = itemsWithShortLeema[i];
		}

		// choose which item the player will have to find and say its name
        int toLabel;
        // Draws seeds until a usable one comes up, so at least one usable seed must remain this
        // session.
        while (true)
        {
            toLabel = UnityEngine.Random.Range(0, totalItems);

            if (canUse[toLabel])
            {
                // The target is marked unusable, so it is never the target again this session and
                // is dropped from future choice lists unless too few short names remain.
                canUse[toLabel] = false;
                break;
            }
        }

		

		globalIndex = toLabel;

		// check if label is already in the choices
		bool found = false;
		for (int i = 0; i < shownChoices; i++)
		{
			if (chosenIds[i] == toLabel)
			{
				found = true;
				correctIndex = i;
			}
		}

		// Overwrites a random button with the target and records that slot as the correct one.
		if (!found)
		{
			// inject the answer into the chosen items, and set the button corresponding to the cachedIndex
			int method = UnityEngine.Random.Range(0, shownChoices);

			chosenIds[method] = toLabel;
			correctIndex = method;
		}

		// TRANSLATE each object
		for (int i = 0; i < shownChoices; i++)
		{
            string trans = TextManager.TranslateForWordGames(ItemManager.instance.GetItemBySeed(chosenIds[i]).itemId);
		}

		// Marked ready before scoring. The difficulty depends only on the button count.
		newLevelIsReady = true;

		// Difficulty will be estimated from the amount of words needing read
		calculateDifficulty();
	}

	/// <summary>
	/// Translates the chosen seeds into button labels in order, decides whether to flip the target,
	/// and passes the target's item id with correctIndex.
	/// </summary>
	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		List <string> names = new List<string>(shownChoices);
		
		for (int i = 0; i < shownChoices; i++)
		{
		    names.Add(TextManager.TranslateForWordGames(ItemManager.instance.GetItemBySeed(chosenIds[i]).itemId));
		}
		// Flipping is possible only after the configured level.
		bool invertY = GetStats().Level > Vars.i.GetInt("LabelIt_flip_target_y_after_level");
		bool flipTarget = false;
		if (invertY)
		{
			// random to decide
			Range chance = Vars.i.GetRange("LabelIt_flip_target_y_odds_range");

			float perc = getLvlProgressParam(chance);	// from min to max 

			// perc = 0 = no chance  100 = guaranteed

			double result = MiniGame.GetRandom().NextDouble() * 100;

			// The odds are on a 0–100 scale. For example, a value of 25 flips about a quarter of
			// eligible rounds.
			if (result < perc)
			{
				flipTarget = true;
			}
		}

        string mainWordId = ItemManager.instance.GetItemBySeed(chosenIds[correctIndex]).itemId;
		return new LabelItLevelParams(names, flipTarget, mainWordId,willRevealObj, correctIndex);
	}

	public override int MultipleChoiceFactor
	{
		get { return shownChoices; }
	}

	public override void calculateDifficulty()
	{
		Range buttonsRange = Vars.i.GetRange("LabelIt_buttons_range");
		float partA;
		float buttuns = shownChoices;
		float minButtons = buttonsRange.min;
		float maxButtons = buttonsRange.max;
		// Always uses the normal buttons range, even in insane rounds, before the insane
		// adjustment.
		partA = Interpolation.Interpolate(0.3f, 1, minButtons, maxButtons, buttuns, Interpolation.type.SineIn);

		scoreDifficultyParams.levelDifficulty = 0;
		scoreDifficultyParams.levelDifficulty += partA;

		checkAdjustDifficultyForInsaneRound();
	}

	#region Game Results
	private void ManageCorrectTouchAt(int index)
	{
        ManageCorrectTouch();

		Dictionary<string, object> dict = new Dictionary<string, object>(2);

		dict.Add(GameScene.kGameScene_Touch_outcome, true);
		dict.Add(GameScene.kGameScene_TouchedObjIndex, index);

		DispatchEvent(new ZENLALIA.Model.Events.DelayedTouch(dict));
	}
	
	private void ManageWrongTouchAt(int index)
	{
        ManageWrongTouch();

		Dictionary<string, object> dict = new Dictionary<string, object>(2);

		dict.Add(GameScene.kGameScene_Touch_outcome, false);
		dict.Add(GameScene.kGameScene_TouchedObjIndex, index);

		DispatchEvent(new ZENLALIA.Model.Events.DelayedTouch(dict));
	}


	//--------------- Callbacks
	public void TouchAtButtonIndex(int ind)
	{
		// Correct only when the touched button is the one holding the target.
		if (ind == correctIndex)
		{
			// click was on the correct item
			ManageCorrectTouchAt(ind);
		}
		else
		{
			// wrong answer chosen
			ManageWrongTouchAt(ind);
		}
	}

    #endregion Game Results
}
