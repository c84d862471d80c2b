using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One Directions level: the item type (one-based), each item's direction and rectangle, and the
/// direction the player must pick.
/// </summary>
public class DirectionsParams : LevelParams
{
	public readonly int itemType;
	public readonly List<int> itemDirections;
	public readonly List<Rect> itemRectangles;
	public readonly int correctDirection;

	public DirectionsParams(int _itemType, List<int> _itemDirections, List<Rect> _itemRectangles, int _correctDirection)
	{
		itemType = _itemType;
		itemDirections = _itemDirections;
		itemRectangles = _itemRectangles;
		correctDirection = _correctDirection;
	}
}
