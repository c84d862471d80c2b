/*
 * Shows a MissingTiles level in two steps: UpdateUI lays the shown pictures out as a grid of tiles
 * with touch off, and after showDuration HideMissingTile blanks the missing tile and lays the
 * offered pictures out as buttons in one row. A released button sends its index as a SingleTouch
 * event, and DisplayCorrecTouchAt or DisplayWrongTouchAt then shows the missing picture again and
 * marks the tapped button. Tiles and buttons are created on demand and kept for later levels, so
 * both lists only grow.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Events;
using ZENLALIA.Utils;

/// <summary>
/// Screen of MissingTiles: the pictures on their tiles for a while, then one tile blank and the
/// offered pictures as buttons. A tapped picture goes to the game; the game's answer marks it right
/// or wrong.
/// </summary>
public class MissingTilesScene : GameScene
{
	public GameObject tilesPanel;
	public GameObject choicesPanel;
	public UITexture tilePrefab;
	public SpeedMatchButton choicePrefab;
	public AudioClip SND_ID_MISSING_TILE_HIDE;

	private List<UITexture> tiles = new List<UITexture>();
	private List<SpeedMatchButton> choiceButtons = new List<SpeedMatchButton>();
	private MissingTilesLevelParams lp;
	private float tilePitch;
	private float showDuration;
	private float itemHitDur;
	private Size2D choiceSize;

	protected override void InitUICustom()
	{
		tilePitch = Vars.i.GetFloat("MissingTiles_tile_pitch");
		showDuration = Vars.i.GetFloat("MissingTiles_show_duration");
		itemHitDur = Vars.i.GetFloat("MissingTiles_anims_item_hit_seconds");
		choiceSize = Vars.i.GetSize("MissingTiles_choice_size");
	}

	public override bool UpdateUI(LevelParams parameters)
	{
		lp = (MissingTilesLevelParams)parameters;
		// Touch stays off and the anims count as unfinished until HideMissingTile has shown the
		// choices.
		SetNecessaryAnimsOverFalse();
		isTouchEnabled = false;

		while (tiles.Count < lp.shownItems.Count)
		{
			tiles.Add(NGUITools.AddChild(tilesPanel, tilePrefab.gameObject).GetComponent<UITexture>());
		}
		// The column count is the square root of the tile count rounded up, centred on x; rows go
		// down from (columns - 1) / 2 pitches above the centre. With 5 tiles there are 3 columns,
		// tile 0 sits at (-pitch, pitch) and tile 4 at (0, 0).
		int columns = Mathf.CeilToInt(Mathf.Sqrt(lp.shownItems.Count));
		for (int i = 0; i < tiles.Count; i++)
		{
			// Tiles left over from a larger earlier level are hidden, not destroyed.
			bool shown = i < lp.shownItems.Count;
			tiles[i].gameObject.SetActive(shown);
			if (shown)
			{
				tiles[i].mainTexture = lp.shownItems[i].GetSprite();
				tiles[i].alpha = 1f;
				tiles[i].transform.localPosition = new Vector3((i % columns - (columns - 1) / 2f) * tilePitch, ((columns - 1) / 2f - i / columns) * tilePitch, 0f);
			}
		}
		foreach (SpeedMatchButton button in choiceButtons)
		{
			button.Close();
		}

		CallFunc(HideMissingTile, showDuration);
		return true;
	}

	private void HideMissingTile()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_MISSING_TILE_HIDE);
		tiles[lp.missingIndex].alpha = 0f;

		while (choiceButtons.Count < lp.choices.Count)
		{
			SpeedMatchButton button = NGUITools.AddChild(choicesPanel, choicePrefab.gameObject).GetComponent<SpeedMatchButton>();
			button.SetValues(this, choiceSize, OnTouchOff);
			choiceButtons.Add(button);
		}
		Rect frame = new Rect(0f, 0f, choiceSize.width, choiceSize.height);
		for (int i = 0; i < lp.choices.Count; i++)
		{
			choiceButtons[i].transform.localPosition = new Vector3((i - (lp.choices.Count - 1) / 2f) * tilePitch, 0f, 0f);
			choiceButtons[i].ShowNewItem(lp.choices[i].GetSprite(), lp.choices[i], frame, 1f, false, false, 0f, 0f, 0);
		}
		EnableControlsAfterAnims();
		isTouchEnabled = true;
		SetNecessaryAnimsOverTrue();
	}

	private void OnTouchOff(SpeedMatchButton _button)
	{
		if (!isTouchEnabled || !InteractionsAllowed)
		{
			return;
		}
		int index = choiceButtons.IndexOf(_button);
		// Buttons beyond the current choice count are left over from earlier levels and are
		// ignored.
		if (index >= 0 && index < lp.choices.Count)
		{
			DispatchEvent(new SingleTouch(index));
		}
	}

	public void DisplayCorrecTouchAt(int _index)
	{
		tiles[lp.missingIndex].alpha = 1f;
		choiceButtons[_index].AnimateOnUntouch(itemHitDur, true);
	}

	public void DisplayWrongTouchAt(int _index)
	{
		tiles[lp.missingIndex].alpha = 1f;
		choiceButtons[_index].AnimateOnUntouch(itemHitDur, false);
	}

	protected override void DoSimulateCorrectAnswer()
	{
		DispatchEvent(new SingleTouch(lp.correctIndex));
	}

	protected override void DoSimulateWrongAnswer()
	{
		// Any index but correctIndex counts as wrong, so 1 is sent when the answer is at 0, and 0
		// otherwise.
		DispatchEvent(new SingleTouch(lp.correctIndex == 0 ? 1 : 0));
	}

	public override bool AnswerIsGradual
	{
		get { return false; }
	}
}
