using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Events;

/// <summary>
/// Screen of ChaseTheNumbers: a grid of number tiles. A tapped tile goes to the game as a touch on
/// its cell; tiles taken in turn fade out, a tile tapped out of turn turns red until the next level.
/// </summary>
public class ChaseTheNumbersScene : GameScene
{
	public LabelItButton tilePrefab;
	public GameObject gridPanel;
	public AudioClip SND_ID_CHASE_TILE_TAP;

	private List<LabelItButton> tiles = new List<LabelItButton>();
	private ChaseTheNumbersLevelParams lp;
	private bool[] taken;
	private float tileSize;
	private float tilePadding;
	private float tileFadeDuration;
	private Color numberColor;

	protected override void InitUICustom()
	{
		tileSize = Vars.i.GetFloat("ChaseTheNumbers_tile_size");
		tilePadding = Vars.i.GetFloat("ChaseTheNumbers_tile_padding");
		tileFadeDuration = Vars.i.GetFloat("ChaseTheNumbers_tile_fade_duration");
	}

	public override bool UpdateUI(LevelParams parameters)
	{
		lp = (ChaseTheNumbersLevelParams)parameters;
		GRID_ROWS = lp.gridRows;
		GRID_COLS = lp.gridColumns;
		taken = new bool[lp.numbers.Length];

		// One tile a cell, made as the grid grows and reused after.
		while (tiles.Count < lp.numbers.Length)
		{
			LabelItButton tile = NGUITools.AddChild(gridPanel, tilePrefab.gameObject).GetComponent<LabelItButton>();
			tile.SetValues(0, 0f, OnTouchOff);
			numberColor = tile.GetComponentInChildren<UILabel>().color;
			tiles.Add(tile);
		}

		float pitch = tileSize + tilePadding;
		for (int i = 0; i < tiles.Count; i++)
		{
			LabelItButton tile = tiles[i];
			if (i >= lp.numbers.Length || lp.numbers[i] == 0)
			{
				tile.Disable();
				continue;
			}
			int row = i / GRID_COLS;
			int col = i % GRID_COLS;
			tile.transform.localPosition = new Vector3((col - (GRID_COLS - 1) / 2f) * pitch, ((GRID_ROWS - 1) / 2f - row) * pitch, 0f);
			tile.transform.localScale = Vector3.one;
			tile.SetNewWord(lp.numbers[i].ToString());
			tile.Restart();
			tile.GetComponentInChildren<UILabel>().color = numberColor;
			tile.EnableTouch();
		}

		ScheduleNecessaryAnimsOverTrue(tileFadeDuration);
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
		for (int i = 0; i < lp.numbers.Length; i++)
		{
			if (tiles[i].gameObject == obj)
			{
				SoundManager.instance.PlaySoundOnce(SND_ID_CHASE_TILE_TAP);
				DispatchEvent(new MultiTouch(new List<int> { i }));
				return;
			}
		}
	}

	public void DisplayCorrectTouchAt(int _index)
	{
		taken[_index] = true;
		tiles[_index].DisableTouch();
		Anims.Perform(new Anims.ScaleTo(tileFadeDuration, 0f), tiles[_index].gameObject);
	}

	public void DisplayWrongTouchAt(int _index)
	{
		tiles[_index].DisableTouch();
		UILabel label = tiles[_index].GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.color = Color.red;
		}
	}

	/// <summary>
	/// The cell of the smallest number not taken yet (or of the largest, for a wrong tap).
	/// </summary>
	private int FindCell(bool _next)
	{
		int best = -1;
		for (int i = 0; i < lp.numbers.Length; i++)
		{
			if (lp.numbers[i] == 0 || taken[i])
			{
				continue;
			}
			if (best < 0 || (_next ? lp.numbers[i] < lp.numbers[best] : lp.numbers[i] > lp.numbers[best]))
			{
				best = i;
			}
		}
		return best;
	}

	protected override void DoSimulateCorrectAnswer()
	{
		// A gradual answer: every number left, in turn.
		for (int cell = FindCell(true); cell >= 0; cell = FindCell(true))
		{
			DispatchEvent(new MultiTouch(new List<int> { cell }));
			taken[cell] = true;
		}
	}

	protected override void DoSimulatePartialCorrectAnswer()
	{
		int cell = FindCell(true);
		DispatchEvent(new MultiTouch(cell >= 0 ? new List<int> { cell } : new List<int>()));
	}

	protected override void DoSimulateWrongAnswer()
	{
		int next = FindCell(true);
		int last = FindCell(false);
		DispatchEvent(new MultiTouch(last >= 0 && last != next ? new List<int> { last } : new List<int>()));
	}

	public override bool AnswerIsGradual
	{
		get { return true; }
	}
}
