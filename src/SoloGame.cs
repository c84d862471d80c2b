/*
 * Builds and scores the levels of a grid game in which the player must touch the cells holding one
 * target id. ResetLevelParams runs three steps in order. setDifficulty picks the board size, item
 * counts, group spread and silhouette odds for the current level or insane round.
 * calculateDifficulty turns those values into a score. BuildLevel splits the items into group
 * sizes, shuffles the tile ids and has the SoloBoard place them. After that, the first shuffled id
 * is the target: touches on cells holding it are correct, touches on other non-empty cells are
 * wrong, and cells holding -1 are ignored.
 */
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Model.Events;
using ValleRia.Core;
using UnityEngine;

public class SoloGame : MiniGame
{

	/// <summary>
	/// Size of the tile id pool that BuildLevel fills with 0 to 15 and shuffles.
	/// </summary>
	private static int NUMBER_OF_TILES = 16;


	#region VARIABLES

	/// <summary>
	/// Shuffled tile ids for the current level; element 0 is the target id that every touch check
	/// compares against.
	/// </summary>
	int[] m_AvailableIds;
	int m_ItemsTotal;

	int m_MaxDistanceBetweenGroupItems;

	float m_SilhouetteScoreMultiplier;
	float m_SilhouetteOdds;
	int m_SilhouetteStartingLevel;

	int m_SmoothProgressBacktrackStep;

	/// <summary>
	/// Group sizes filled by CreateItemGroups and passed to the board; it has to be empty before
	/// each build because CreateItemGroups seeds itself when Count is zero.
	/// </summary>
	List<int> m_GroupsDivision         = new List<int>();

	SoloBoard m_SoloBoard;

	int m_UniqueItems;

	#endregion

	public SoloGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{

	}


	public override string GameID
	{
		get { return "Solo"; }
	}

	#region ABSTRACT METHOD IMPLEMENTATIONS

	/// <summary>
	/// Calculates output difficulty.
	/// </summary>
	public override void calculateDifficulty()
	{
		// Reads the current grid size and m_ItemsTotal, so it relies on setDifficulty having run
		// first, as ResetLevelParams ensures.
		Range board_dimension = Vars.i.GetRange("Solo_board_dimension_progress");
		Range total_items_range = Vars.i.GetRange("Solo_total_items_progress");

		float complexity_score;
		float items_score;

		float board_dimension_score = GRID_COLS * GRID_ROWS;

		// The range holds side lengths, so squaring them gives the smallest and largest board
		// areas to map against.
		float min_board_dimension_score = board_dimension.min * board_dimension.min;
		float max_board_dimension_score = board_dimension.max * board_dimension.max;

		// Maps the current area onto 0.3 to 0.6; with sides 4 to 6 and a 5x5 board, area 25 lies
		// 9/20 of the way from 16 to 36, so a linear map gives 0.435.
		complexity_score = Interpolation.Interpolate(0.3f, 0.6f, min_board_dimension_score, max_board_dimension_score, board_dimension_score, Interpolation.type.Linear);

		float itemsgrid = m_ItemsTotal;
		float smaller_items_score = total_items_range.min;
		float big_items_score = total_items_range.max;

		// Item count adds 0.7 to 1.4 on an ease-in curve, so it outweighs board size in the summed
		// difficulty.
		items_score = Interpolation.Interpolate(0.7f, 1.4f, smaller_items_score, big_items_score, itemsgrid, Interpolation.type.SineIn);

		scoreDifficultyParams.levelDifficulty = 0f;
		scoreDifficultyParams.levelDifficulty += complexity_score;
		scoreDifficultyParams.levelDifficulty += items_score;

        checkAdjustDifficultyForInsaneRound();
        

	}




	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		SoloLevelParams par = new SoloLevelParams();

		par.gridRows = GRID_ROWS;
		par.gridColumns = GRID_COLS;

		int totalposition = GRID_ROWS * GRID_COLS;
		par.maxProgress = TotalLevelsToReachMaxDifficulty;
		par.silhouetteOdds = m_SilhouetteOdds;

		par.itemsInGrid = m_SoloBoard.items;
		par.soloBoard = m_SoloBoard;

		par.correctTouches = GetCorrectTouches();
		par.wrongTouches = GetWrongTouches();

		return par;
	}

	/// <summary>
	/// Scans the board row by row for the first cell holding the target id and returns it as
	/// (column, row); with 5 columns, index 13 gives row 2, column 3.
	/// </summary>
	private Vector2 GetCorrectTouches()
	{
		int availableId = m_AvailableIds[0];

		int count = 0;
		for (count = 0; count < m_SoloBoard.items.Length; count++)
		{
			if (m_SoloBoard.items[count] == availableId) break;
		}

		var row = count / this.GRID_COLS;
		var col = (count) % this.GRID_COLS;

		return new Vector2(col, row);
	}


	/// <summary>
	/// Same scan as GetCorrectTouches, but it stops at the first cell that is neither empty (-1)
	/// nor the target, giving a position that would count as a wrong touch.
	/// </summary>
	private Vector2 GetWrongTouches()
	{
		int availableId = m_AvailableIds[0];

		int count = 0;
		for (count = 0; count < m_SoloBoard.items.Length; count++)
		{
			if (m_SoloBoard.items[count] != -1 && m_SoloBoard.items[count] != availableId) break;
		}

		var row = count / this.GRID_COLS;
		var col = (count) % this.GRID_COLS;

		return new Vector2(col, row);
	}



	/// <summary>
	/// Each position is (x = column, y = row), the same layout the two touch getters return, so
	/// their results can be passed back in directly.
	/// </summary>
	public void TouchAtLocations(List<Vector2> positions)
	{
		foreach (var pos in positions)
		{
			var x = (int)pos.x;
			var y = (int)pos.y;
			// Row-major index into the flat board array, the inverse of the division and modulo in
			// the getters.
			var boardIndex = y * GRID_COLS + x;
			var currentValue = m_SoloBoard.items[boardIndex];

			if (currentValue == m_AvailableIds[0])
			{
				ManageCorrectTouchAt(y, x);
			}
			else if (currentValue != m_AvailableIds[0] && currentValue != -1)
			{
				ManageWrongTouchAt(y, x);
			}
		}
	}


	protected override void DoInitializeGame()
	{

		m_SilhouetteScoreMultiplier = Vars.i.GetFloat("Solo_silhouette_bonus_multiplier");
		m_SmoothProgressBacktrackStep = Vars.i.GetInt("Solo_smooth_progress_back_step");
		m_SilhouetteStartingLevel = Vars.i.GetInt("Solo_silhouette_starting_level");

		Range board_dimension = Vars.i.GetRange("Solo_board_dimension_progress");
		Range insane_board_dimension = Vars.i.GetRange("Solo_insane_board_dimension_progress");

		// The board gets the smallest normal side and the largest insane side from the two
		// configured ranges.
		m_SoloBoard = new SoloBoard((int)board_dimension.min, (int)insane_board_dimension.max);

	}



	/// <summary>
	/// Gets the minimum multipler value for which the "multiple_choice" reward type fires.
	/// </summary>
	public override int MultipleChoiceFactor
	{
		// Equals the number of items placed on the grid this level.
		get {
			return m_ItemsTotal;
		}
	}


	/// <summary>
	/// The order is required: calculateDifficulty and BuildLevel both read the grid size and counts
	/// that setDifficulty sets.
	/// </summary>
	protected override void ResetLevelParams()
	{

		setDifficulty();

		calculateDifficulty();

		BuildLevel();

		newLevelIsReady = true;
	}

	protected override void setDifficulty()
	{
		Range silhoutte_range = Vars.i.GetRange("Solo_silhouette_progress");

		// Normal levels derive every value from the level number; insane rounds draw most values
		// at random from their own ranges.
		if (!GetStats().InsaneRound)
		{
			int lvl = GetStats().Level;
			Range unique_items_range = Vars.i.GetRange("Solo_unique_items_progress");
			Range total_items_range = Vars.i.GetRange("Solo_total_items_progress");
			Range max_distance = Vars.i.GetRange("Solo_max_distance_between_group_items");
			Range board_dimension_range = Vars.i.GetRange("Solo_board_dimension_progress");
		 
			// The board is always square, so one rounded side length sets both the column and row
			// counts.
			m_SoloBoard.currentDimension = (int)Mathf.Round(board_dimension_range.InterpolateRange(0, TotalLevelsToReachMaxDifficulty, GetStats().Level));
			GRID_COLS = m_SoloBoard.currentDimension;
			GRID_ROWS = m_SoloBoard.currentDimension;

			m_UniqueItems = (int)getLvlProgressParam(unique_items_range);


			m_ItemsTotal = (int)getLvlProgressParam(total_items_range);
			// Caps the item count at the number of cells; a 4x4 board asking for 20 items gets 16.
			if (m_ItemsTotal > GRID_COLS * GRID_ROWS)
			{
				m_ItemsTotal = GRID_COLS * GRID_ROWS;
			}


			m_MaxDistanceBetweenGroupItems = (int)getLvlProgressParam(max_distance);



			// Silhouettes are off below the starting level; from there the odds are interpolated
			// from that level up to the max-difficulty level, not from level 0.
			if (GetStats().Level >= m_SilhouetteStartingLevel)
			{
				m_SilhouetteOdds = silhoutte_range.InterpolateRange(m_SilhouetteStartingLevel, TotalLevelsToReachMaxDifficulty, GetStats().Level);
			}
			else
			{
				m_SilhouetteOdds = 0f;
			}

        }
		else
		{
			Range unique_items_range = Vars.i.GetRange("Solo_insane_unique_items_progress");
			Range total_items_range = Vars.i.GetRange("Solo_insane_total_items_progress");
			Range max_distance = Vars.i.GetRange("Solo_insane_max_distance_between_group_items");
			Range board_dimension_range = Vars.i.GetRange("Solo_insane_board_dimension_progress");

			// The insane board size still follows the level number; only the counts and distance
			// below are random.
			m_SoloBoard.currentDimension = (int)Mathf.Round(board_dimension_range.InterpolateRange(0, TotalLevelsToReachMaxDifficulty, GetStats().Level));

			float insane_silhouette = Vars.i.GetFloat("Solo_insane_silhouette_odds");


			GRID_COLS = m_SoloBoard.currentDimension;
			GRID_ROWS = m_SoloBoard.currentDimension;

			m_UniqueItems = unique_items_range.RandomValueInt();
			m_ItemsTotal = total_items_range.RandomValueInt();
			if (m_ItemsTotal > GRID_COLS * GRID_ROWS)
			{
				m_ItemsTotal = GRID_COLS * GRID_ROWS;
			}

			m_MaxDistanceBetweenGroupItems = max_distance.RandomValueInt();


			m_SilhouetteOdds = insane_silhouette;


		}
    }

	#endregion

    #region LEVEL ASSEMBLING

    /// <summary>
    /// Builds the level.
    /// </summary>
    private void BuildLevel()
	{
		// Clearing first makes CreateItemGroups take its seeding branch again instead of appending
		// to the previous level's sizes.
		m_GroupsDivision.Clear();
		CreateItemGroups(m_ItemsTotal, m_UniqueItems);

        // Fresh ids 0 to 15 every build; after the shuffle, index 0 becomes this level's target
        // for all touch checks.
        m_AvailableIds             = new int[NUMBER_OF_TILES];

        for (int i=0; i< NUMBER_OF_TILES; i++)
		{
			m_AvailableIds[i] = i;
		}

		AppCommon.ShuffleIntArray(m_AvailableIds);
	
        
		// The board receives the counts, the group sizes, the shuffled ids and the distance limit,
		// and fills its own items array.
		m_SoloBoard.GenerateItems(m_ItemsTotal, m_UniqueItems, m_GroupsDivision, m_AvailableIds, m_MaxDistanceBetweenGroupItems);

	}

	/// <summary>
	/// Creates a list with all the possible combinations of groups of items to be organized in the grid.
	/// </summary>
	/// <returns>The item groups.</returns>
	/// <param name="_result">Result.</param>
	/// <param name="_mod">Mod.</param>
	private List<int> CreateItemGroups(int _totalItems, int _uniqueItems, int _result = -1, int _mod = -1)
	{
		// The first call always adds a group of size 1 and removes one item and one unique item
		// before dividing the rest.
		if (m_GroupsDivision.Count == 0)
		{
			m_GroupsDivision.Add(1);
			return CreateItemGroups(_totalItems - 1, _uniqueItems - 1);
		}


		// _mod of -1 marks the first division step; later calls carry the previous quotient and
		// remainder.
		if (_mod == -1)
		{
			int result = _totalItems / _uniqueItems;
			int mod = _totalItems % _uniqueItems;
			m_GroupsDivision.Add(result);

			return CreateItemGroups(_totalItems, _uniqueItems - 1, result, mod);
		}
		else
		{
			if (_mod >= 2)
			{
				_totalItems -= _result;
				_result = _totalItems / _uniqueItems;
				_mod = _totalItems % _uniqueItems;
				m_GroupsDivision.Add(_result);

				return CreateItemGroups(_totalItems, _uniqueItems - 1, _result, _mod);
			}
			else if (_mod == 1)
			{
				// Worked case: 8 items and 3 unique gives [1], then 7 / 2 = 3 remainder 1 gives
				// [1,3], then with one unique left the last group gets 7 - 3 = 4, ending at
				// [1,3,4].
				if (_uniqueItems > 1)
				{
					_totalItems -= _result;
					m_GroupsDivision.Add(_result);
					return CreateItemGroups(_totalItems, _uniqueItems - 1, _result, _mod);
				}
				else
				{
					m_GroupsDivision.Add(_totalItems - _result);
					return m_GroupsDivision;
				}

			}
			else
			{
				m_GroupsDivision.Add(_result);
				if (_uniqueItems > 0)
				{
					return CreateItemGroups(_totalItems, _uniqueItems - 1, _result, _mod);
				}
				else
				{
					return m_GroupsDivision;
				}

			}
		}
	}


	#endregion

	#region EVENTS MANAGEMENT
	void ManageCorrectTouchAt(int row, int col)
	{
		// Sets the level state to keep playing before the shared correct-touch handling runs.
		levelState = GameplayState.KeepPlaying;
		ManageCorrectTouch();
	}

	void ManageWrongTouchAt(int row, int col)
	{
		ManageWrongTouch();
	}
	#endregion

}
