using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// A grid of pictures is shown, then shown again with some cells changed: a picture added, taken
/// away or swapped for another. The player taps every changed cell; a tap on an unchanged cell loses
/// the level. Bigger grids, more pictures and more changes come with the level, and silhouettes
/// from "silhouettes_min_level" on.
/// </summary>
public class WhatHasChangedGame : MiniGame
{
	// The scene draws at most this many pictures in a level, before and after together.
	private const int MAX_SHOWN_PICTURES = 30;

	private Range m_gridSideRange;
	private Range m_itemsRange;
	private Range m_changesRange;
	private int m_silhouettesMinLevel;
	private int m_maxGridSide;

	private WhatHasChangedLevelParams m_levelParams;
	private List<int> m_changedCells = new List<int>();
	private List<int> m_foundCells = new List<int>();

	public WhatHasChangedGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "WhatHasChanged"; }
	}

	protected override void DoInitializeGame()
	{
		m_gridSideRange = Vars.i.GetRange("WhatHasChanged_grid_side_range");
		m_itemsRange = Vars.i.GetRange("WhatHasChanged_items_range");
		m_changesRange = Vars.i.GetRange("WhatHasChanged_changes_range");
		m_silhouettesMinLevel = Vars.i.GetInt("WhatHasChanged_silhouettes_min_level");
		// The scene's item sizes and paddings are indexed by the grid side.
		m_maxGridSide = Vars.i.GetIntArray("WhatHasChanged_item_sizes_array").Length - 1;
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;

		int side = Mathf.Clamp(Mathf.RoundToInt(m_gridSideRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 2, Mathf.Max(2, m_maxGridSide));
		int rows = side;
		int cols = side;
		int cells = rows * cols;
		int changes = Mathf.Clamp(Mathf.RoundToInt(m_changesRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 1, cells);
		int items = Mathf.Clamp(Mathf.RoundToInt(m_itemsRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 1, Mathf.Min(cells, MAX_SHOWN_PICTURES / 2));

		m_levelParams = BuildLevel(rows, cols, items, changes, ItemManager.instance.GetRandomItemsWithUniqueShape(items + changes));
		m_levelParams.useTiles = true;
		m_levelParams.useSilhuettesNow = level >= m_silhouettesMinLevel && Random.Range(0, 2) == 1;

		m_changedCells.Clear();
		m_foundCells.Clear();
		for (int i = 0; i < cells; i++)
		{
			if (m_levelParams.itemsStart[i] != m_levelParams.itemsEnd[i])
			{
				m_changedCells.Add(i);
			}
		}
		calculateDifficulty();
	}

	/// <summary>
	/// Places _items pictures at random cells, then makes _changes changes: a picture swapped for a
	/// new one, taken away, or a new one put in an empty cell. Pictures come from _pool in order.
	/// </summary>
	public static WhatHasChangedLevelParams BuildLevel(int _rows, int _cols, int _items, int _changes, Item[] _pool)
	{
		int cells = _rows * _cols;
		WhatHasChangedLevelParams lp = new WhatHasChangedLevelParams();
		lp.gridRows = _rows;
		lp.gridColumns = _cols;
		lp.itemsPool = new List<Item>(_pool);
		lp.itemsStart = new int[cells];
		for (int i = 0; i < cells; i++)
		{
			lp.itemsStart[i] = -1;
		}

		List<int> order = new List<int>();
		for (int i = 0; i < cells; i++)
		{
			order.Insert(Random.Range(0, order.Count + 1), i);
		}
		int nextPicture = 0;
		_items = Mathf.Min(Mathf.Min(_items, cells), _pool.Length);
		for (int i = 0; i < _items; i++)
		{
			lp.itemsStart[order[i]] = nextPicture++;
		}

		lp.itemsEnd = (int[])lp.itemsStart.Clone();
		List<int> changeOrder = new List<int>();
		for (int i = 0; i < cells; i++)
		{
			changeOrder.Insert(Random.Range(0, changeOrder.Count + 1), i);
		}
		int made = 0;
		for (int k = 0; k < changeOrder.Count && made < _changes; k++)
		{
			int cell = changeOrder[k];
			bool hasNew = nextPicture < _pool.Length;
			if (lp.itemsStart[cell] == -1)
			{
				if (!hasNew)
				{
					continue;
				}
				lp.itemsEnd[cell] = nextPicture++;
			}
			else if (hasNew && Random.Range(0, 2) == 0)
			{
				lp.itemsEnd[cell] = nextPicture++;
			}
			else
			{
				lp.itemsEnd[cell] = -1;
			}
			made++;
		}
		return lp;
	}

	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		return m_levelParams;
	}

	public override void calculateDifficulty()
	{
		int cells = m_levelParams.gridRows * m_levelParams.gridColumns;
		// Harder with more cells and more changes to find, and with silhouettes.
		scoreDifficultyParams.levelDifficulty = Interpolation.Interpolate(0.3f, 1f, 4f, 25f, Mathf.Clamp(cells, 4, 25), Interpolation.type.Linear)
			+ 0.1f * m_changedCells.Count
			+ (m_levelParams.useSilhuettesNow ? 0.2f : 0f);
		checkAdjustDifficultyForInsaneRound();
	}

	/// <summary>
	/// The cells under a touch, as (row, column). A touch on a changed cell not found yet finds it
	/// (the level is won when all are found); a touch on no changed cell loses the level. Touches on
	/// found cells, or on nothing, are ignored.
	/// </summary>
	public void TouchAtLocations(List<Vector2> _cells)
	{
		if (_cells == null || _cells.Count == 0 || levelState != GameplayState.KeepPlaying)
		{
			return;
		}
		bool onFound = false;
		foreach (Vector2 cell in _cells)
		{
			int index = (int)cell.x * m_levelParams.gridColumns + (int)cell.y;
			if (m_changedCells.Contains(index))
			{
				if (m_foundCells.Contains(index))
				{
					onFound = true;
					continue;
				}
				m_foundCells.Add(index);
				DispatchEvent(new GridCorrectAnswer((int)cell.x, (int)cell.y));
				if (m_foundCells.Count == m_changedCells.Count)
				{
					levelState = GameplayState.Won;
					ManageCorrectTouch();
				}
				return;
			}
		}
		if (!onFound)
		{
			levelState = GameplayState.Lost;
			ManageWrongTouch();
		}
	}
}
