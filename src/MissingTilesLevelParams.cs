using System.Collections.Generic;

/// <summary>
/// One MissingTiles level: the pictures shown on the tiles, the tile that goes missing, the pictures
/// offered and the one that was on the missing tile.
/// </summary>
public class MissingTilesLevelParams : LevelParams
{
	public List<Item> shownItems;
	public int missingIndex;
	public List<Item> choices;
	public int correctIndex;

	public MissingTilesLevelParams()
	{
	}
}
