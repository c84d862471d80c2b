/*
 * Holds one level: the correct index and nested integer lists of disk sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class TopViewLevelParams : LevelParams
{
	public TopViewLevelParams()
	{
	}
	
	public int correctInd;
	public List<List<List<int>>> diskSets;
}
