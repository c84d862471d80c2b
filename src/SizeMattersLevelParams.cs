/*
 * Holds one level: two tile sets, the correct index, grid size and a mixed-shapes flag.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SizeMattersLevelParams : LevelParams
{

	public SizeMattersLevelParams()
	{
	}

	public bool mixedShapes;
	public TerrainTileSet tileSetUp;
	public TerrainTileSet tileSetDn;
	public int correctIndex;
	public int gridRows, gridColumns;
}
