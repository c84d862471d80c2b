using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// Numbers are scattered over a grid and the player taps them in order, 1 first. The level is won
/// when the last number is tapped; a number tapped out of turn loses it. The grid is laid out as
/// WhatHasChanged's (ChaseTheNumbersGameParams); more numbers come with the level.
/// </summary>
public class ChaseTheNumbersGame : MiniGame
{
	private ChaseTheNumbersGameParams m_gameParams = new ChaseTheNumbersGameParams();
	private Range m_gridSideRange;
	private Range m_numbersRange;
	private int m_maxGridSide;

	private ChaseTheNumbersLevelParams m_levelParams;
	private int m_nextNumber;

	public ChaseTheNumbersGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "ChaseTheNumbers"; }
	}

	protected override void DoInitializeGame()
	{
		m_gridSideRange = Vars.i.GetRange(m_gameParams.GameID + "_grid_side_range");
		m_maxGridSide = Vars.i.GetIntArray(m_gameParams.GameID + "_item_sizes_array").Length - 1;
		m_numbersRange = Vars.i.GetRange("ChaseTheNumbers_numbers_range");
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;
		int side = Mathf.Clamp(Mathf.RoundToInt(m_gridSideRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 2, Mathf.Max(2, m_maxGridSide));
		int count = Mathf.Clamp(Mathf.RoundToInt(m_numbersRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 2, side * side);

		m_levelParams = BuildLevel(side, side, count);
		m_nextNumber = 1;
		calculateDifficulty();
	}

	/// <summary>
	/// Puts the numbers 1 .. _count at random cells of a _rows x _cols grid.
	/// </summary>
	public static ChaseTheNumbersLevelParams BuildLevel(int _rows, int _cols, int _count)
	{
		ChaseTheNumbersLevelParams lp = new ChaseTheNumbersLevelParams();
		lp.gridRows = _rows;
		lp.gridColumns = _cols;
		lp.numbers = new int[_rows * _cols];
		lp.totalNumbers = Mathf.Min(_count, lp.numbers.Length);
		List<int> cells = new List<int>();
		for (int i = 0; i < lp.numbers.Length; i++)
		{
			cells.Insert(Random.Range(0, cells.Count + 1), i);
		}
		for (int n = 1; n <= lp.totalNumbers; n++)
		{
			lp.numbers[cells[n - 1]] = n;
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
		scoreDifficultyParams.levelDifficulty = Interpolation.Interpolate(0.3f, 1f, 2f, cells, m_levelParams.totalNumbers, Interpolation.type.Linear);
		checkAdjustDifficultyForInsaneRound();
	}

	/// <summary>
	/// The cells under a touch. The next number among them is taken; a number out of turn among
	/// them loses the level; empty cells and numbers already taken are ignored.
	/// </summary>
	public void ManageTouchAt(IList<int> _cells)
	{
		if (_cells == null || levelState != GameplayState.KeepPlaying)
		{
			return;
		}
		int outOfTurn = -1;
		foreach (int cell in _cells)
		{
			int number = m_levelParams.numbers[cell];
			if (number == m_nextNumber)
			{
				m_nextNumber++;
				DispatchEvent(new CorrectAnswer(cell));
				if (m_nextNumber > m_levelParams.totalNumbers)
				{
					levelState = GameplayState.Won;
					ManageCorrectTouch();
				}
				return;
			}
			if (number > m_nextNumber && outOfTurn < 0)
			{
				outOfTurn = cell;
			}
		}
		if (outOfTurn >= 0)
		{
			levelState = GameplayState.Lost;
			DispatchEvent(new WrongAnswer(outOfTurn));
			ManageWrongTouch();
		}
	}
}
