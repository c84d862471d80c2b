using System.Collections.Generic;

/// <summary>
/// One LogicTiles level: the tiles of a row that follows a rule, the tiles offered to continue it
/// and the one that does. A tile is a code of its shape, colour and count (LogicTilesGame.TileCode).
/// </summary>
public class LogicTilesLevelParams : LevelParams
{
	public List<int> sequence;
	public List<int> choices;
	public int correctIndex;
	public int changingAttributes;

	public LogicTilesLevelParams()
	{
	}
}
