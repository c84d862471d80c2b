/*
 * Plain field container for one scrolling level: rotation options, a speed range, row and target
 * counts, an item scale range, and the target item among all items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ScrollingSilhouettesLevelParams : LevelParams 
{
	public bool useFixedRotations;
	public bool useContinousRotations;
	public int maxItemTypesPerRow;

	public float maximumSpeed; 
	public float minimumSpeed;
	public int tileRows;
	public int levelTargets;

	public float rotatedItemsPecentage;
	public float rotationSpeed;
	public bool flipScrollingItems;
	public bool allowInvert;

	public Item targetItem;
	public Range itemScaleRange; 
	public List<Item> allItems;
}
