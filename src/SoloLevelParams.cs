/*
 * Holds one grid level: item values per cell, a board, a progress cap, silhouette odds and touch
 * vectors.
 */
using UnityEngine;

public class SoloLevelParams : LevelParams
{
	public SoloLevelParams()
	{
	}

	public int[] itemsInGrid;
	public int maxProgress;
	public SoloBoard soloBoard;
	public float silhouetteOdds;

	public int gridRows, gridColumns;
	public Vector2 correctTouches;
	public Vector3 wrongTouches;
}
