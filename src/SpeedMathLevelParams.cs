/*
 * Holds one speed level: how many windows open, the min and max open and closed durations, chances
 * for rotation, text and silhouettes, a target mode and text, and the correct, shuffled and target
 * items.
 */
using ZENLALIA;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpeedMathLevelParams : LevelParams
{
	public SpeedMathLevelParams()
	{
	}
	
	public int openedWindows;
	public float windowOpenedMinDuration;
	public float windowOpenedMaxDuration;
	public float windowClosedMinDuration;
	public float windowClosedMaxDuration;
	public float rotateItemsChance;
	public float displayItemTextChance;
	public int showSilhouettesChance;
	public SpeedMatchGame.targetModes target_mode;
	public bool allowInvert;
	public string targetText;
	
	public List<Item> correctItems;
	public List<Item> shuffledItems;
	public Item targetItem;
}
