/*
 * Drives one item sprite in a horizontally scrolling chain. Each item links to the items before
 * and after it, and it tries to keep a set spacing behind the item before it. ResetWithItem sets
 * the row, column, flags, sprite and spacing settings, and it must run before MoveUpdate, which is
 * called each frame with a time step. MarkAsFound makes the item unclickable and draws it lower.
 * ResetScaleAndAlpha clears its animations and restores its scale, color and depth.
 */
using UnityEngine;

public class ScrollingItem : MonoBehaviour {

	public Item item;
	
	public UISprite itemSprite;
	public UISprite sprite;
	public float rotationVel;
	
	public int uniqueIndex;
	private ScrollingItem _prevItem;
	public bool isUsed;
	
	/// <summary>
	/// Captured in Awake so MarkAsFound can lower the depth and ResetScaleAndAlpha can restore it.
	/// </summary>
	private int originalDepth;
	
	public ScrollingItem prevItem { get { return _prevItem; } set { _prevItem = value; } }
	
	private bool clickable;
	public bool isClickable { get { return clickable; } set { clickable = value; } }
	
	private ScrollingItem _nextItem;
	public ScrollingItem nextItem { get { return _nextItem; } set { _nextItem = value; } }
	
	private float _radius;
	public float radius { get { return _radius; } }
	
	public float scale;
	
	private bool _inScreen;
	public bool inScreen { get { return _inScreen; } set { _inScreen = value; } }
	
	public bool found;
	public bool missedOnce;
	
	public float velocity;
	
	private float rotationC;
	public float rotationPerSec;
	
	private float tileWidth;
	private float catchUpXtra;
	private float inBetweenItemDist;

	public int row;
	public int col;
	
	private float totalTimeBeingShown;
	
	void Awake ()
	{
		sprite = GetComponent<UISprite>();
		originalDepth = sprite.depth;
	}
	
	void SetSprite (string spriteName, UIAtlas atlas)
	{
		if(sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
	}
	
	public void ResetWithItem (Item itemObj, int itemRow, int itemCol, UIAtlas atlas)
	{
		row = itemRow;
		col = itemCol;
		
		item = itemObj;
		
		clickable = true;
		found = false;
		missedOnce = false;
		
		// A negative velocity moves the item toward negative x. The sign picks which side of
		// prevItem the item trails on.
		velocity = -20f;
		
		rotationPerSec = 0f;
		rotationC = 0f;
		
		nextItem = prevItem = null;
		inScreen = false;
		
		// Spacing and catch-up settings are read again on every reset.
		tileWidth = Vars.i.GetSize("ScrollingSilhouettes_max_moving_tile_size").width;
		catchUpXtra = Vars.i.GetFloat("ScrollingSilhouettes_catchup_extra");
		inBetweenItemDist = Vars.i.GetInt("ScrollingSilhouettes_item_x_dist");

		totalTimeBeingShown = 0f;
		
		SetSprite(itemObj.itemId, atlas);
	}
	
	public void ResetScaleAndAlpha ()
	{
		Anims.Cancel(gameObject);
		
		transform.localScale = Vector3.one * scale;
		
		sprite.color = Color.white;
		
		sprite.depth = originalDepth;
	}
	
	public void MarkAsFound ()
	{
		clickable = false;
		found = true;
		sprite.depth = originalDepth - 3;
	}
	
	/// <summary>
	/// Snaps the item to prevItem's x plus the spacing, on the side opposite to travel, and keeps
	/// its own y. With velocity -20 and spacing 100, a prevItem at x 0 puts this item at x 100.
	/// </summary>
	public void KeepStrictDistFromPrev ()
	{
		if(prevItem == null) return;
		
		Vector3 prevItemPos = prevItem.transform.localPosition;
		
		float amount = Mathf.Abs(inBetweenItemDist);
		float dirAmount;
				
		if(velocity < 0)
		{
			dirAmount = amount;
		}
		else
		{
			dirAmount = -amount;
		}

		Vector3 newPos = prevItemPos;
		Vector3 curPos = transform.localPosition;
		
		newPos.x += dirAmount;
		
		newPos.y = curPos.y;
		
		transform.localPosition = newPos;
	}
	
	/// <summary>
	/// Returns the signed x distance moved this frame. It finds a target x: prevItem.x plus or
	/// minus the spacing while prevItem is on screen and not found, otherwise the free move
	/// velocity*dt.
	/// </summary>
	public float MoveUpdate (float dt)
	{
		float wouldBeTotalMvmnt = velocity * dt;
		float calculatedMvmnt = wouldBeTotalMvmnt;


		float totalMvmntWithWantedGroupDist;
		
		if(prevItem.inScreen &&
			!prevItem.found)
		{
			//if we want the strict dist to be followed (which we do as long as the dist itself is sufficient)
			if(velocity < 0)
			{
				totalMvmntWithWantedGroupDist = prevItem.transform.localPosition.x + inBetweenItemDist;
			}
			else
			{
				totalMvmntWithWantedGroupDist = prevItem.transform.localPosition.x - inBetweenItemDist;
			}
		}
		else
		{
			totalMvmntWithWantedGroupDist = transform.localPosition.x + wouldBeTotalMvmnt;
		}
		
		// Now the gap from the current x to the target.
		totalMvmntWithWantedGroupDist = transform.localPosition.x - totalMvmntWithWantedGroupDist;
				
		// Example with velocity -20, dt 0.5 and spacing 100, with prevItem at x 0. An item at x
		// 150 has a gap of 50, which is more than 10, so it catches up and moves 10 +
		// floor(catchUpXtra*0.5) to the left. At x 105 the gap is 5, so it moves exactly -5 and
		// lands on x 100.
		float catchUpDist = inBetweenItemDist / 10;		
		
		if((velocity < 0f && totalMvmntWithWantedGroupDist > catchUpDist) ||
			(velocity > 0f && totalMvmntWithWantedGroupDist < -catchUpDist))
		{
			//calculate some catch up mvmnt, but keep the loose dist
			calculatedMvmnt = Mathf.Abs(wouldBeTotalMvmnt) + Mathf.Floor(catchUpXtra * dt);
		}
		else
		{
			//strict and true distance mode
			calculatedMvmnt = velocity < 0 ? totalMvmntWithWantedGroupDist : -totalMvmntWithWantedGroupDist;
		}
		
		if(velocity < 0)
		{
			wouldBeTotalMvmnt = -calculatedMvmnt;
		}
		else
		{
			wouldBeTotalMvmnt = +calculatedMvmnt;
		}

		transform.localPosition += Vector3.right * wouldBeTotalMvmnt;

		if(rotationPerSec != 0f)
		{
			// Rotates by rotationPerSec on each call. The amount is not scaled by dt.
			transform.Rotate(0, 0, rotationPerSec);
		}
		
		return wouldBeTotalMvmnt;
	}
}
