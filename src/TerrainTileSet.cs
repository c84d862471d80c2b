using System.Collections.Generic;

/// <summary>
/// A rows x columns grid of tiles, stored row after row. Tile types that share a transition weight
/// join up seamlessly when drawn; other types show an edge between them.
/// </summary>
public class TerrainTileSet
{
	private int m_rows;
	private int m_cols;
	private TerrainTile[] m_tiles;
	private Dictionary<int, int> m_transitionWeights = new Dictionary<int, int>();

	public TerrainTileSet(int _rows, int _cols)
	{
		m_rows = _rows;
		m_cols = _cols;
		m_tiles = new TerrainTile[_rows * _cols];
		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tiles[i] = new SquareTerrainTile(0, 0);
		}
	}

	public void AddTransitionWeight(int _weight, int _tileType)
	{
		m_transitionWeights[_tileType] = _weight;
	}

	/// <summary>
	/// The transition weight of a tile type (0 when none was added).
	/// </summary>
	public int GetTransitionWeight(int _tileType)
	{
		int weight;
		return m_transitionWeights.TryGetValue(_tileType, out weight) ? weight : 0;
	}

	/// <summary>
	/// Takes the tiles row after row; missing ones stay as they were.
	/// </summary>
	public void SetupWith1DArray(List<TerrainTile> _tiles)
	{
		for (int i = 0; i < m_tiles.Length && i < _tiles.Count; i++)
		{
			m_tiles[i] = _tiles[i];
		}
	}

	public TerrainTile GetTileAtRow(int _row, int _col)
	{
		if (_row < 0 || _col < 0 || _row >= m_rows || _col >= m_cols)
		{
			return null;
		}
		return m_tiles[_row * m_cols + _col];
	}

	public void ResolveTileNeighbours()
	{
		for (int r = 0; r < m_rows; r++)
		{
			for (int c = 0; c < m_cols; c++)
			{
				TerrainTile tile = GetTileAtRow(r, c);
				tile.neighbours[TerrainTile.NORTH] = GetTileAtRow(r - 1, c);
				tile.neighbours[TerrainTile.EAST] = GetTileAtRow(r, c + 1);
				tile.neighbours[TerrainTile.SOUTH] = GetTileAtRow(r + 1, c);
				tile.neighbours[TerrainTile.WEST] = GetTileAtRow(r, c - 1);
			}
		}
	}

	/// <summary>
	/// Bit i (north, east, south, west) is set where that neighbour joins the tile: it exists and
	/// its type has the same transition weight.
	/// </summary>
	public int GetJoinMask(int _row, int _col)
	{
		TerrainTile tile = GetTileAtRow(_row, _col);
		int mask = 0;
		for (int i = 0; i < tile.neighbours.Length; i++)
		{
			TerrainTile other = tile.neighbours[i];
			if (other != null && GetTransitionWeight(other.tileType) == GetTransitionWeight(tile.tileType))
			{
				mask |= 1 << i;
			}
		}
		return mask;
	}
}
