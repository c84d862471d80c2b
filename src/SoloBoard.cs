/*
 * Holds a square grid of item ids in one flat array sized for the maximum dimension, with -1
 * marking an empty cell. currentDimension, which must be set first, picks the active area, and
 * GenerateItems and GetItemAt use it as the row stride. GenerateItems clears the grid, then places
 * each unique id as a group: the first copy goes in a random empty cell and later copies go near
 * the previous one. The cell of the first id's first copy is kept as correctCoordinates.
 */
using System.Collections.Generic;
using UnityEngine;


public class SoloBoard
{
	private Point2						m_CorrectCoordinates;
	private int							m_CurrentDimension;
	private int[]						m_Items;
	private int							m_MinimumDimension;
	private int							m_MaximumDimension;
	
	public SoloBoard(int _minimumDimension, int _maximumDimension)
	{
		m_MinimumDimension = _minimumDimension;
		m_MaximumDimension = _maximumDimension;
		m_Items = new int[_maximumDimension * _maximumDimension];
		for (int col = 0; col < m_MaximumDimension; ++col)
		{
			for (int row = 0; row < m_MaximumDimension; ++row)
			{
				m_Items[(row * m_MaximumDimension) + col] = -1;
			}
		}
	}
	
	#region 		accessors
	
	public Point2 correctCoordinates { get { return m_CorrectCoordinates; } }
	/// <summary>
	/// Values outside the range from minimum to maximum are ignored without notice.
	/// </summary>
	public int currentDimension { get { return m_CurrentDimension; } set { if (value >= m_MinimumDimension && value <= m_MaximumDimension) { m_CurrentDimension = value; } } }
	public int[] items { get { return m_Items; } }
	public int maximumDimension { get { return m_MaximumDimension; } }
	
	#endregion

	/// <summary>
	/// _groupsDivision[i] is how many copies of _availableIds[i] to place, for each of the first
	/// _uniqueItems ids. _maxDistanceBetweenGroupItems is the length of the random walk used to
	/// place each later copy near the one before it.
	/// </summary>
	public void GenerateItems(int _totalItems, int _uniqueItems, List<int> _groupsDivision, int[] _availableIds, int _maxDistanceBetweenGroupItems)
	{
		for (int c = 0; c < m_MaximumDimension; ++c)
		{
			for (int r = 0; r < m_MaximumDimension; ++r)
			{
				m_Items[(r * m_MaximumDimension) + c] = -1;
			}
		}
		// Step directions for the walk. They carry over from one placement to the next and are
		// reset after each placement.
		int mod_col = 1;
		int mod_row = 1;
		int col = 0;
		int row = 0;
		int tmp_col = 0;
		int tmp_row = 0;
		for (int unique_items = 0; unique_items < _uniqueItems; ++unique_items)
		{
			for (int groups = 0; groups < _groupsDivision[unique_items]; ++groups)
			{
				if (groups == 0)
				{
					// Keeps drawing random cells until it finds an empty one, so the active area
					// needs a free cell.
					col = tmp_col = UnityEngine.Random.Range(0, m_CurrentDimension);
					row = tmp_row = UnityEngine.Random.Range(0, m_CurrentDimension);
					while (m_Items[(row * m_CurrentDimension) + col] != -1)
					{
						col = tmp_col = UnityEngine.Random.Range(0, m_CurrentDimension);
						int rnd;
						rnd = UnityEngine.Random.Range(0, m_CurrentDimension);
						tmp_row = rnd;
						row = rnd;
					}
					m_Items[(row * m_CurrentDimension) + col] = _availableIds[unique_items];
					// Only the first unique id records correctCoordinates.
					if (unique_items == 0)
					{
						UnityEngine.Debug.Log("Correct ID: " + _availableIds[0] +
									   "\nx: " + col + "  y: " + row);
						m_CorrectCoordinates.x = col;
						m_CorrectCoordinates.y = row;
					}
				}
				else
				{
					int relational_dist = _maxDistanceBetweenGroupItems;
					List<Point2> next_coords = new List<Point2>();
					Point2 current_coords = new Point2(col, row), next_tile = current_coords;
					if (next_tile.x < 0 || next_tile.x >= m_CurrentDimension)
					{
						UnityEngine.Debug.Break();
						break;
					}
					if (next_tile.y < 0 || next_tile.y >= m_CurrentDimension)
					{
						UnityEngine.Debug.Break();
						break;
					}
					// Random walk from the last placed cell. Each step moves one cell along x or
					// along y in the current step direction, and every position reached is
					// recorded.
					for (int i = 0; i < relational_dist; ++i)
					{
						if (UnityEngine.Random.Range(0, 2) == 0)
						{
							next_tile.x += mod_col;
							next_coords.Add(next_tile);
						}
						else
						{
							next_tile.y += mod_row;
							next_coords.Add(next_tile);
						}
					}
					bool flag = true;
					// Tries the recorded walk points starting from the last. From each point it
					// steps diagonally, reversing an axis when it gets relational_dist away from
					// the origin, and takes the first in-bounds empty cell.
					for (int j = 1; relational_dist >= 1 && flag; --relational_dist)
					{
						Point2 coords = next_coords[next_coords.Count - j];
						mod_col = -1;
						mod_row = 1;
						do
						{
							if (coords.x >= 0 && coords.x < m_CurrentDimension && coords.y >= 0 && coords.y < m_CurrentDimension && m_Items[((coords.y * m_CurrentDimension) + coords.x)] == -1)
							{
								m_Items[(coords.y * m_CurrentDimension) + coords.x] = _availableIds[unique_items];
								col = coords.x;
								row = coords.y;
								flag = false;
								break;
							}
							if (coords.x - current_coords.x == relational_dist)
							{
								mod_col = -1;
							}
							else if (current_coords.x - coords.x == relational_dist)
							{
								mod_col = 1;
							}
							if (coords.y - current_coords.y == relational_dist)
							{
								mod_row = -1;
							}
							else if (current_coords.y - coords.y == relational_dist)
							{
								mod_row = 1;
							}
							coords.x += mod_col;
							coords.y += mod_row;
						}
						while (coords.x != next_coords[next_coords.Count - j].x
						       && coords.y != next_coords[next_coords.Count - j].y);
						j++;
					}
					// If no nearby cell was free, the copy goes in a random empty cell.
					if (flag)
					{
						do
						{
							col = tmp_col = UnityEngine.Random.Range(0, m_CurrentDimension);
							row = tmp_row = UnityEngine.Random.Range(0, m_CurrentDimension);
						}
						while (m_Items[(row * m_CurrentDimension) + col] != -1);
						m_Items[(row * m_CurrentDimension) + col] = _availableIds[unique_items];
					}
				}
				// Points the next walk toward the board's centre. With dimension 8, col 6 gives 6
				// > 2, so the walk steps -1; col 3 gives 3 > 5 false, so it steps +1.
				if (col > (m_CurrentDimension - col))
				{
					mod_col = -1;
				}
				else
				{
					mod_col = 1;
				}
				if (row > (m_CurrentDimension - row))
				{
					mod_row = -1;
				}
				else
				{
					mod_row = 1;
				}
			}
		}
	}
	
	public int GetItemAt (int _x, int _y)
	{
		return m_Items[((_y * m_CurrentDimension) + _x)];
	}
	
	/// <summary>
	/// Clears every cell to -1 but keeps currentDimension and correctCoordinates.
	/// </summary>
	public void Reset ()
	{
		for (int col = 0; col < m_MaximumDimension; ++col)
		{
			for (int row = 0; row < m_MaximumDimension; ++row)
			{
				m_Items[(row * m_MaximumDimension) + col] = -1;
			}
		}
	}
}
