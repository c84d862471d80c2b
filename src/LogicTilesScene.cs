/*
 * Draws a LogicTiles level and turns taps into answers. UpdateUI stores the level params in lp,
 * grows the pooled tile sprites and choice buttons, centres both rows and enables touch.
 * OnTouchOff maps a tapped button to its choice index and dispatches SingleTouch. The delayed
 * correct and wrong handlers then put the right tile in the gap, and a wrong handler also hides
 * the picked button. Every handler reads lp, so UpdateUI must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Events;

/// <summary>
/// Screen of LogicTiles: the row of tiles, a gap where the next one goes, and the offered tiles as
/// buttons. A tapped tile goes to the game; after the answer the right tile fills the gap, and a
/// wrong pick is marked.
/// </summary>
public class LogicTilesScene : GameScene
{
	public GameObject sequencePanel;
	public GameObject choicesPanel;
	public UISprite tilePrefab;
	public LabelItButton choicePrefab;
	public UISprite gapSprite;

	private List<UISprite> sequenceTiles = new List<UISprite>();
	private List<LabelItButton> choiceButtons = new List<LabelItButton>();
	private LogicTilesLevelParams lp;
	private float tilePitch;
	private float animsTilesInDur;

	protected override void InitUICustom()
	{
		// tilePitch spaces both rows, and animsTilesInDur times the roll-in and the wait before
		// controls come back.
		tilePitch = Vars.i.GetFloat("LogicTiles_tile_pitch");
		animsTilesInDur = Vars.i.GetFloat("LogicTiles_anims_tiles_in_duration");
		manageTouchDelay = Vars.i.GetFloat("LogicTiles_touch_delay");
	}

	public static string TileSpriteName(int _code)
	{
		// The count part is raised by one, so shape 2, colour 1 and count value 3 give
		// logictile_2_1_4.
		return "logictile_" + LogicTilesGame.Attribute(_code, 0) + "_" + LogicTilesGame.Attribute(_code, 1) + "_" + (LogicTilesGame.Attribute(_code, 2) + 1);
	}

	public override bool UpdateUI(LevelParams parameters)
	{
		lp = (LogicTilesLevelParams)parameters;
		SetNecessaryAnimsOverFalse();

		// Sprites are pooled: one is added only when the row is longer than any before, and extra
		// sprites are hidden below.
		while (sequenceTiles.Count < lp.sequence.Count)
		{
			sequenceTiles.Add(NGUITools.AddChild(sequencePanel, tilePrefab.gameObject).GetComponent<UISprite>());
		}
		for (int i = 0; i < sequenceTiles.Count; i++)
		{
			bool shown = i < lp.sequence.Count;
			sequenceTiles[i].gameObject.SetActive(shown);
			if (shown)
			{
				sequenceTiles[i].spriteName = TileSpriteName(lp.sequence[i]);
				// With 4 tiles at pitch 100, the tiles sit at -200, -100, 0 and 100, and the gap
				// sits at 200.
				sequenceTiles[i].transform.localPosition = new Vector3((i - lp.sequence.Count / 2f) * tilePitch, 0f, 0f);
			}
		}
		gapSprite.transform.localPosition = new Vector3((lp.sequence.Count - lp.sequence.Count / 2f) * tilePitch, 0f, 0f);
		gapSprite.spriteName = "logictile_gap";

		while (choiceButtons.Count < lp.choices.Count)
		{
			LabelItButton button = NGUITools.AddChild(choicesPanel, choicePrefab.gameObject).GetComponent<LabelItButton>();
			button.SetValues(0, animsTilesInDur, OnTouchOff);
			choiceButtons.Add(button);
		}
		for (int i = 0; i < choiceButtons.Count; i++)
		{
			LabelItButton button = choiceButtons[i];
			if (i >= lp.choices.Count)
			{
				button.Disable();
				continue;
			}
			// With 3 choices at pitch 100, the buttons sit at -100, 0 and 100.
			button.transform.localPosition = new Vector3((i - (lp.choices.Count - 1) / 2f) * tilePitch, 0f, 0f);
			button.SetNewWord(string.Empty);
			button.Restart();
			// This is the first UISprite on the button or its children.
			UISprite tile = button.GetComponentInChildren<UISprite>();
			if (tile != null)
			{
				tile.spriteName = TileSpriteName(lp.choices[i]);
			}
			button.EnableTouch();
		}

		ScheduleNecessaryAnimsOverTrue(animsTilesInDur);
		EnableControlsAfterAnims();
		isTouchEnabled = true;
		return true;
	}

	public void OnTouchOff(GameObject obj)
	{
		if (!isTouchEnabled || !InteractionsAllowed)
		{
			return;
		}
		// Only indices below the current choice count are searched, so hidden pooled buttons can't
		// answer. Choices are disabled before dispatch, so a second tap sends nothing.
		for (int i = 0; i < lp.choices.Count; i++)
		{
			if (choiceButtons[i].gameObject == obj)
			{
				DisableChoices();
				DispatchEvent(new SingleTouch(i));
				return;
			}
		}
	}

	private void DisableChoices()
	{
		foreach (LabelItButton button in choiceButtons)
		{
			button.UnPress();
			button.DisableTouch();
		}
	}

	protected override void ManageDelayedCorrectTouch(Dictionary<string, object> data)
	{
		gapSprite.spriteName = TileSpriteName(lp.choices[lp.correctIndex]);
	}

	protected override void ManageDelayedWrongTouch(Dictionary<string, object> data)
	{
		object index;
		if (data != null && data.TryGetValue(kGameScene_TouchedObjIndex, out index))
		{
			// The index is unboxed with (int), so it must have been stored as an int.
			choiceButtons[(int)index].Disable();
		}
		gapSprite.spriteName = TileSpriteName(lp.choices[lp.correctIndex]);
	}

	protected override void DoSimulateCorrectAnswer()
	{
		DispatchEvent(new SingleTouch(lp.correctIndex));
	}

	protected override void DoSimulateWrongAnswer()
	{
		// Index 0 is used unless it is the answer, in which case index 1 is used.
		DispatchEvent(new SingleTouch(lp.correctIndex == 0 ? 1 : 0));
	}

	public override bool AnswerIsGradual
	{
		get { return false; }
	}
}
