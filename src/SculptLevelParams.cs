/*
 * Holds one sculpting level: piece count, grid style and size, tile set, brick type and a flat
 * integer shape matrix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SculptLevelParams : LevelParams
{

	public SculptLevelParams()
	{
	}

	public int shapePieces;
	public int thisGridStyle;
	public TerrainTileSet tileSet;
	public int thisLvlBrickType;
	public List<int> shapeMatrix;
	public int gridRows, gridColumns;
}
