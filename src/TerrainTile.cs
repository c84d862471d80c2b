/// <summary>
/// A cell of a tile grid (TerrainTileSet): its type, the look variation of its texture, and its
/// four neighbours once the set has resolved them.
/// </summary>
public class TerrainTile
{
	public const int NORTH = 0;
	public const int EAST = 1;
	public const int SOUTH = 2;
	public const int WEST = 3;

	public int tileType;
	public int variation;
	public readonly TerrainTile[] neighbours = new TerrainTile[4];

	public TerrainTile(int _tileType, int _variation)
	{
		tileType = _tileType;
		variation = _variation;
	}
}
