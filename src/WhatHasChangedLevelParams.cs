/*
 * Holds one level: start and end item arrays, an item pool, grid size, and tile and silhouette
 * flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class WhatHasChangedLevelParams : LevelParams
{
	public bool useTiles;
	public bool useSilhuettesNow;
	public int[] itemsStart;
	public int[] itemsEnd;
	public List<Item> itemsPool;
	public int gridRows;
	public int gridColumns;
}
