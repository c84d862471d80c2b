/// <summary>
/// A square cell of a tile grid.
/// </summary>
public class SquareTerrainTile : TerrainTile
{
	public SquareTerrainTile(int _tileType, int _variation) : base(_tileType, _variation)
	{
	}
}
