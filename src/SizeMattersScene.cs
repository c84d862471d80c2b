/*
 * Builds and animates the two-shape levels of a tap-the-shape minigame. UpdateUI is the entry
 * point for each level: it swaps the two clipped panels, builds the top and bottom shapes into the
 * now-current panel, slides that panel in from below and slides the other one out upward. The
 * other panel's sprites go back to a pool when its slide ends. Sprites are drawn from and returned
 * to whichever ObjectPool is current, and that pool alternates on every swap. TouchUp and
 * TouchDown dispatch taps, and the delayed touch handlers fade in a right or wrong light, which
 * the next level fades out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ZENLALIA.Events;
using ZENLALIA;


public class SizeMattersScene : GameScene
{
	/// <summary>
	/// Transform of the panel that receives the level being built; GetFromPool parents sprites
	/// here, and it trades places with prevTileContainer on every SwitchTileContainers.
	/// </summary>
	Transform currentTileContainer;
	Transform prevTileContainer;
	
	public AudioClip SND_ID_SIZE_COMP_NEW_LEVEL_SLIDE;
	public AudioClip SND_ID_SIZE_COMP_TAP;
	
	//Level params ------------------
	Size2D TOTAL_GRID_SIZE;
	private bool mixShapeColors;
	int mixedProb;
	//-------------------------------

	public UIAtlas atlasTile;
	public UIAtlas atlasBorder;
	
	
	/// <summary>
	/// Added to the bottom shape's vertical offset in BuildLevel, so it shifts only the lower shape
	/// inside the panel.
	/// </summary>
	public float gridDnDock;
	
	TerrainTileSet gridCodesUp;
	TerrainTileSet gridCodesDown;
	
	private ZENLALIAGameSceneTextureMgr shapeUpTextureMgr;
	private ZENLALIAGameSceneTextureMgr shapeDnTextureMgr;
	
	Size2D tileSize = new Size2D(0, 0);
	
	Color color1;
	Color color2;
	
	public UISprite rightLight;
	public UISprite wrongLight;
	
	public UIPanel newShapesContainer;
	public UIPanel oldShapesContainer;
	//-------------------
	
	private float travel;
	/// <summary>
	/// Durations read from Vars: in0 is the light fade-in time, out0/out1 are the delay and
	/// duration of the light fade-out, and scroller_0 is the panel slide time; in1 and scroller_1
	/// only lengthen the wait before the animations are reported as over.
	/// </summary>
	private float anims_lights_in0;
	private float anims_lights_in1;
	private float anims_lights_out0;
	private float anims_lights_out1;
	private float anims_scroller_0;
	private float anims_scroller_1;
	
	/// <summary>
	/// When false, sprites are instantiated fresh every time, and "pooling" only deactivates them.
	/// </summary>
	public static bool poolUsage = true;
	
	int correctIndex;
	
	/// <summary>
	/// Root sprites placed in each panel; the two lists trade places together with the panels so
	/// oldSprites always matches the outgoing panel.
	/// </summary>
	List<UISprite> oldSprites = new List<UISprite>(30);
	List<UISprite> newSprites = new List<UISprite>(30);
	
	public GameObject tilePrefab;
	
	/// <summary>
	/// Pools of UIsprites.
	/// When we want to build a new level, we take sprites that have been used and freed.
	/// </summary>
	ObjectPool newSpritePool;
	ObjectPool oldSpritePool;
	/// <summary>
	/// Starts unset, so the first GetOtherPool call yields newSpritePool; after that it alternates
	/// between the two pools on every swap.
	/// </summary>
	ObjectPool currSpritePool;
	
	// constructor
	public SizeMattersScene() : base()
	{
		
	}
	
	/// <summary>
	/// Preloads 200 sprites per pool under each panel; it needs the pools created in Initialize.
	/// </summary>
	void FillSpritePools()
	{
		if(poolUsage)
		{
			// create a few tiles to fill the pool
			for(int i = 0; i < 200; i++)
			{
				newSpritePool.PoolObject(CreateTileSprite(newShapesContainer.transform));
				oldSpritePool.PoolObject(CreateTileSprite(oldShapesContainer.transform));
			}
		}
	}
	
	GameObject CreateTileSprite()
	{
		return CreateTileSprite(currentTileContainer);
	}
	
	/// <summary>
	/// In pool mode the sprite is added under the given container through NGUITools; otherwise it
	/// is instantiated with no parent.
	/// </summary>
	GameObject CreateTileSprite(Component container)
	{
		if(poolUsage)
		{
			return NGUITools.AddChild(container.gameObject, tilePrefab.gameObject);
		}
		else
		{
			return (GameObject)Instantiate(tilePrefab.gameObject);
		}
	}
	
	/// <summary>
	/// A recycled sprite gets reparented, its depth reset to 0 and its sprite name cleared, so
	/// nothing from its previous use carries over before the texture manager fills it.
	/// </summary>
	UISprite GetFromPool()
	{
		if(!poolUsage)
		{
			return CreateTileSprite().GetComponent<UISprite>();
		}
		
		UISprite d = currSpritePool.GetObject(CreateTileSprite).GetComponent<UISprite>();
		d.transform.parent = currentTileContainer;
		d.depth = 0;
		d.spriteName = string.Empty;
		
		return d;
	}
	
	/// <summary>
	/// Returns children first, walking from the last index, so the indices stay valid if pooling
	/// detaches a child from this transform.
	/// </summary>
	void SetOnPool(UISprite s)
	{
		if(!poolUsage)
		{
			s.gameObject.SetActive(false);
			return;
		}
		
		for(int i = s.transform.childCount - 1; i >= 0; i--)
		{
			SetOnPool(s.transform.GetChild(i).GetComponent<UISprite>());
		}
		currSpritePool.PoolObject(s.gameObject);
	}
	
	/// <summary>
	/// Same recursion as above, but into an explicit pool; used for sprites that belong to a panel
	/// that is no longer current.
	/// </summary>
	void SetOnPool(UISprite s, ObjectPool pool)
	{
		if(!poolUsage)
		{
			s.gameObject.SetActive(false);
			return;
		}
		for(int i = s.transform.childCount - 1; i >= 0; i--)
		{
			SetOnPool(s.transform.GetChild(i).GetComponent<UISprite>(), pool);
		}
		pool.PoolObject(s.gameObject);
	}
	
	/// <summary>
	/// Both texture managers map "brick" to type A and "white_brick" to type B, and they take
	/// sprites through GetFromPool/SetOnPool, so they always use whichever pool is current at call
	/// time.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		
		#region look for params
		// look for params
		mixedProb = Vars.i.GetInt("SizeMatters_mixed_color_shape_percent");
		TOTAL_GRID_SIZE = Vars.i.GetSize("SizeMatters_grid_size");
		
		color1 = Vars.i.GetColor("SizeMatters_color1_color");
		color2 = Vars.i.GetColor("SizeMatters_color2_color");
		
		anims_lights_in0 = Vars.i.GetFloat("SizeMatters_anims_lights_in_0");
		anims_lights_in1 = Vars.i.GetFloat("SizeMatters_anims_lights_in_1");
		anims_lights_out0 = Vars.i.GetFloat("SizeMatters_anims_light_out_0");
		anims_lights_out1 = Vars.i.GetFloat("SizeMatters_anims_light_out_1");
		anims_scroller_0 = Vars.i.GetFloat("SizeMatters_scroller_move_0");
		anims_scroller_1 = Vars.i.GetFloat("SizeMatters_scroller_move_1");
		
		#endregion
		
		// pool asset
		newSpritePool = new ObjectPool(newShapesContainer.transform);
		oldSpritePool = new ObjectPool(oldShapesContainer.transform);
		
		shapeUpTextureMgr = new ZENLALIAGameSceneTextureMgr(GetFromPool, SetOnPool);
		shapeUpTextureMgr.AddTileTypeName("brick", TileTypeSizeM.A);
		shapeUpTextureMgr.AddTileTypeName("white_brick", TileTypeSizeM.B);
		shapeDnTextureMgr = new ZENLALIAGameSceneTextureMgr(GetFromPool, SetOnPool);
		shapeDnTextureMgr.AddTileTypeName("brick", TileTypeSizeM.A);
		shapeDnTextureMgr.AddTileTypeName("white_brick", TileTypeSizeM.B);
		
		currentTileContainer = newShapesContainer.transform;
		prevTileContainer = oldShapesContainer.transform;
		
		// The panel's clip-region height, used as the distance the panels slide.
		travel = newShapesContainer.finalClipRegion.w;
	}
	
	protected override void InitUICustom()
	{
		if(poolUsage)
		{
			FillSpritePools();
		}
	}
	
	/// <summary>
	/// Searches only the direct children of newShapesContainer; BuildLevel expects children named
	/// "0" (top shape) and "1" (bottom shape) and gets null if they are absent.
	/// </summary>
	Transform GetChildWithName(string name)
	{
		for(int i = 0; i < newShapesContainer.transform.childCount; i++)
		{
			if(newShapesContainer.transform.GetChild(i).gameObject.name == name)
			{
				return newShapesContainer.transform.GetChild(i);
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Must run after SwitchTileContainers and after UpdateUI has set the grid size and tile sets,
	/// because it reads newShapesContainer and the current pool.
	/// </summary>
	private void BuildLevel()
	{
		float time = Time.realtimeSinceStartup;
		
		Transform shapeTopContainer = GetChildWithName("0");
		Transform shapeBottomContainer = GetChildWithName("1");
		
		// Tiles are made square by taking the smaller of the two per-cell sizes.
		tileSize.height = TOTAL_GRID_SIZE.height / (GRID_ROWS - 1);
		tileSize.width = TOTAL_GRID_SIZE.width / (GRID_COLS - 1);
		
		if(tileSize.height < tileSize.width)
		{
			tileSize.width = tileSize.height;
		}
		else
		{
			tileSize.height = tileSize.width;
		}
		
		
		gridCodesUp.ResolveTileNeighbours();					
		shapeUpTextureMgr.tileSet = gridCodesUp;
		gridCodesDown.ResolveTileNeighbours();
		shapeDnTextureMgr.tileSet = gridCodesDown;
		
		int indexTile ;
		
		// go through spreadsheet to position the tiles
		
		Size2D tileImSize = new Size2D(Vars.i.GetInt("SizeMatters_default_tile_size"), Vars.i.GetInt("SizeMatters_default_tile_size"));
		
		float scale;
		
		// Picks the scale from the tighter dimension, then caps it at 1 so tiles are never
		// enlarged past their image size.
		if(tileImSize.height/tileSize.height > tileImSize.width/tileSize.width)
		{
			scale = tileSize.height/tileImSize.height;
		}
		else
		{
			scale = tileSize.width/tileImSize.width;
		}
		
		if(scale > 1)
		{
			scale = 1;
		}
		
		// Rounds the scale up to a multiple of 1/200, e.g. 0.337 gives 200*0.337 = 67.4, which
		// becomes 68 and a scale of 0.34.
		float size = 200f;
		
		int spacesOff = Mathf.CeilToInt(size * scale);
		scale = spacesOff / size;
		
		spacesOff = Mathf.CeilToInt(size * scale);
		
		scale = spacesOff / size;
		
		// Bounds of the non-empty tiles: mostLeft/mostRight are the min/max column,
		// upMostDown/upMostUp the min/max row. With no non-empty tile they keep these start
		// values.
		int mostLeft = GRID_COLS;
		int mostRight = 0;
		int upMostUp = 0;
		int upMostDown = GRID_ROWS;
		
		int mostLeftDn = GRID_COLS;
		int mostRightDn = 0;
		int upMostUpDn = 0;
		int upMostDownDn = GRID_ROWS;
		
		for(int i = 0; i < GRID_ROWS; i++)
		{
			for(int j = 0; j < GRID_COLS; j++)
			{
				indexTile = i * GRID_ROWS + j; 

				Vector2 pos = new Vector2(tileSize.width * (j + 0.5f), tileSize.height * (i + 0.5f));

				// The texture managers return a root sprite for every cell; only roots with child
				// sprites are kept, and the rest go straight back to the pool.
				UISprite shapeUp = shapeUpTextureMgr.GetSpriteForTileIn(i, j);
				
				int shapeUpType = gridCodesUp.GetTileAtRow(i, j).tileType;
				
						
				UISprite shapeDn = shapeDnTextureMgr.GetSpriteForTileIn(i, j);
				
				int shapeDnType = gridCodesDown.GetTileAtRow(i, j).tileType;
		
				if(shapeUpType != TileTypeSizeM.Empty) 
				{
					if(mostLeft > j)
					{
						mostLeft = j;
					}
					
					if(mostRight < j)
					{
						mostRight = j;
					}
					
					if(upMostUp < i)
					{
						upMostUp = i;
					}
					
					if(upMostDown > i)
					{
						upMostDown = i;
					}
										
				}
				
				
				if(shapeUp.transform.childCount > 0)
				{
					shapeUp.transform.parent = shapeTopContainer;
					shapeUp.transform.localPosition = pos;
					shapeUp.transform.localScale = scale * Vector3.one;
					SetCorrectAtlas(shapeUp);
					// SetCorrectAtlas enables the whole tree, then the root itself is disabled so
					// only its children render.
					shapeUp.enabled = false;
					newSprites.Add(shapeUp);
				}
				else
				{
					SetOnPool(shapeUp);
				}
					
				if(shapeDnType != TileTypeSizeM.Empty) 
				{
					if(mostLeftDn > j)
					{
						mostLeftDn = j;
					}
					
					if(mostRightDn < j)
					{
						mostRightDn = j;
					}
					
					if(upMostUpDn < i)
					{
						upMostUpDn = i;
					}
					
					if(upMostDownDn > i)
					{
						upMostDownDn = i;
					}
										
				}

				// BOTTOM
				if(shapeDn.transform.childCount > 0)
				{
					shapeDn.transform.parent = shapeBottomContainer;
					shapeDn.transform.localPosition = pos;
					shapeDn.transform.localScale = scale * Vector3.one;
					
					SetCorrectAtlas(shapeDn);
					shapeDn.enabled = false;
					newSprites.Add(shapeDn);
				}
				else
				{
					SetOnPool(shapeDn);
				}
			}
		}
		
		Vector2 offset = Vector2.zero;
		Vector2 offsetDn = Vector2.zero;
		
		// e.g. GRID_COLS 8 with tiles in columns 2..5 gives 8-1-2-5-1 = -1; an empty grid gives
		// GRID_COLS-2-GRID_COLS = -2.
		float width = GRID_COLS - 1  - mostLeft - mostRight - 1;
		float height = GRID_ROWS - 1 - upMostDown - upMostUp - 1;
		
		float widthDn = GRID_COLS - 1  - mostLeftDn - mostRightDn - 1;
		float heightDn = GRID_ROWS - 1 - upMostDownDn - upMostUpDn - 1;
		
		// The container is moved to -offset, so x shifts by half of width in tiles and back by
		// half the clip width, and the bottom shape is also moved by gridDnDock.
		offset.x += width * tileSize.width * -0.5f + newShapesContainer.baseClipRegion.z * 0.5f;
		offset.y += height * tileSize.height * -0.5f;
		
		offsetDn.x += widthDn * tileSize.width * -0.5f + newShapesContainer.baseClipRegion.z * 0.5f;
		offsetDn.y += heightDn * tileSize.height * -0.5f + gridDnDock;
		
		shapeTopContainer.localPosition = -offset;
		shapeBottomContainer.localPosition = -offsetDn;
	}
	
	/// <summary>
	/// Recursively activates and enables a sprite tree and picks an atlas for each node; a node
	/// with an empty name gets no atlas.
	/// </summary>
	void SetCorrectAtlas(UISprite sprite)
	{
		sprite.gameObject.SetActive(true);
		sprite.enabled = true;
		
		for(int i = 0; i < sprite.transform.childCount; i++)
		{
			SetCorrectAtlas(sprite.transform.GetChild(i).GetComponent<UISprite>());
		}
		
		if(sprite.spriteName.Length > 0)
		{
			// Names containing "v" come from the tile atlas, and all other non-empty names come
			// from the border atlas.
			sprite.atlas = sprite.spriteName.Contains("v")? atlasTile : atlasBorder;
		}
		else
		{
			sprite.atlas = null;
		}
	}
	
	/// <summary>
	/// Returns the pool that is not current, treating an unset current pool as the old one.
	/// </summary>
	ObjectPool GetOtherPool()
	{
		return (currSpritePool == oldSpritePool) ? newSpritePool : oldSpritePool;
	}
	
	/// <summary>
	/// Cancels pending slides on both panels, then swaps panels, containers, current pool and
	/// sprite lists together, so each level builds into the panel that just left the screen.
	/// </summary>
	private void SwitchTileContainers()
	{
		Anims.Cancel(newShapesContainer);
		Anims.Cancel(oldShapesContainer);
		
		newShapesContainer.gameObject.SetActive(true);
		oldShapesContainer.gameObject.SetActive(true);
		
		UIPanel p = newShapesContainer;
		
		newShapesContainer = oldShapesContainer;
		oldShapesContainer = p;
		
		currentTileContainer = newShapesContainer.transform;
		prevTileContainer = oldShapesContainer.transform;
		
		currSpritePool = GetOtherPool();
		
		
		List<UISprite> l = newSprites;
		
		newSprites = oldSprites;
		oldSprites = l;
		
		currentTileContainer.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Casts the parameters to SizeMattersLevelParams, so any other type throws here.
	/// </summary>
	public override bool UpdateUI(LevelParams parameters)
	{
		#region Read params
		
		SizeMattersLevelParams p = (SizeMattersLevelParams)parameters;
		GRID_COLS = p.gridColumns;
		GRID_ROWS = p.gridRows;
		gridCodesUp = p.tileSetUp;
		gridCodesDown = p.tileSetDn;
		mixShapeColors = p.mixedShapes;
		correctIndex = p.correctIndex;
		
		#endregion
		
		#region Build level
		
		// Positions and clip offsets are zeroed before BuildLevel, because BuildLevel positions
		// the shapes relative to the panel's clip region.
		SwitchTileContainers();

		newShapesContainer.transform.localPosition = Vector3.zero;
		newShapesContainer.clipOffset = Vector2.zero;
		
		oldShapesContainer.transform.localPosition = Vector3.zero;
		oldShapesContainer.clipOffset = Vector2.zero;
		
		BuildLevel();
		#endregion
		
		// enable controls
		EnableControlsAfterAnims();
		isTouchEnabled = true;
		
		#region Cancel Light animations
		
		// A light still visible from the previous answer waits out0, fades out over out1 and is
		// then deactivated.
		if(wrongLight.gameObject.activeSelf)
		{
			Anims.Cancel(wrongLight);
			
			Anims.Perform(new Anims.Action[] {
				new Anims.Delay(anims_lights_out0),
				new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn),
				new Anims.SetActive(wrongLight.gameObject , false)}
				,wrongLight);
		}
		if(rightLight.gameObject.activeSelf)
		{
			Anims.Cancel(rightLight);
			Anims.Perform(new Anims.Action[] {
				new Anims.Delay(anims_lights_out0),
				new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn),
				new Anims.SetActive(rightLight.gameObject , false)}
				,rightLight);
			
		}
		#endregion
		
		SetNecessaryAnimsOverFalse();
		
		// The transform is moved down by travel while the clip offset moves up by the same amount,
		// so the clip window stays fixed on screen and the content scrolls in as both ease back to
		// zero.
		newShapesContainer.transform.localPosition = Vector3.down * travel;
		newShapesContainer.clipOffset = Vector2.up * travel;
		Anims.Perform(new Anims.ActionEase(
			new Anims.MoveTo(anims_scroller_0, Vector3.zero), Interpolation.type.SineInOut),
			newShapesContainer.transform);
		
		Anims.Perform(new Anims.ActionEase(
			new Anims.ClipOffsetTo(anims_scroller_0, Vector2.zero), Interpolation.type.SineInOut),
			newShapesContainer);
		
		// The outgoing panel moves up by travel; only after the move does the callback return its
		// sprites to the non-current pool and then deactivate the panel.
		Anims.Perform(new Anims.Action[] {new Anims.ActionEase(
			new Anims.MoveTo(anims_scroller_0, Vector3.up * travel), Interpolation.type.SineInOut),
			new Anims.Callback(
				() => {
					foreach(UISprite s in oldSprites)
					{
						if(s != null)
						{
							SetOnPool(s, GetOtherPool());
						}
					}
					oldSprites.Clear();
				})
			,new Anims.SetActive(oldShapesContainer.gameObject, false)},
			oldShapesContainer);
		
		Anims.Perform(new Anims.ActionEase(
			new Anims.ClipOffsetTo(anims_scroller_0, Vector2.up * -travel), Interpolation.type.SineInOut),
			oldShapesContainer);
		
		SchedulePausableSound(SND_ID_SIZE_COMP_NEW_LEVEL_SLIDE, false);
		
		// Animations count as over only after the slide time plus the extra scroller_1 wait.
		ScheduleNecessaryAnimsOverTrue(anims_scroller_0 + anims_scroller_1);
		return true;
	}
	
	/// <summary>
	/// Before the game is over, only the outgoing panel's animations are finished and the panel is
	/// hidden. At game over, the incoming slide is also finished and both sprite lists go back to
	/// their fixed pools.
	/// </summary>
	protected override void ClearSprites()
	{
		// We only clean sprites when the game is over.
		if(GAME_IS_OVER)
		{
			Anims.CancelAndFinish(newShapesContainer);
			
			// Pool old sprites
			foreach(UISprite s in oldSprites)
			{
				if(s != null)
				{
					SetOnPool(s, oldSpritePool);
				}
			}
			oldSprites.Clear();
			
			foreach(UISprite s in newSprites)
			{
				if(s != null)
				{
					SetOnPool(s, newSpritePool);
				}
			}
			newSprites.Clear();
			
			newShapesContainer.gameObject.SetActive(true);
		}

		Anims.CancelAndFinish(oldShapesContainer);
		
		oldShapesContainer.gameObject.SetActive(false);
		
		base.ClearSprites();
	}
	
	
	#region Touches
	/// <summary>
	/// Both touch handlers play the tap sound and dispatch only while InteractionsAllowed; the
	/// upper shape sends 2 and the lower one sends 1.
	/// </summary>
	public void TouchUp()
	{
		if(InteractionsAllowed)
		{
			SoundManager.instance.PlaySoundOnce(SND_ID_SIZE_COMP_TAP);
			DispatchEvent(new SingleTouch(2));
		}
	}
	
	public void TouchDown()
	{
		if(InteractionsAllowed)
		{
			SoundManager.instance.PlaySoundOnce(SND_ID_SIZE_COMP_TAP);
			DispatchEvent(new SingleTouch(1));
		}
	}
	/// <summary>
	/// The touched position is unboxed from the event data as SizeMattersGame.Pos, but the display
	/// ignores it.
	/// </summary>
	protected override void ManageDelayedCorrectTouch(Dictionary<string, object> data)
	{
		object obj;
		data.TryGetValue(kGameScene_TouchedObjIndex, out obj);
		SizeMattersGame.Pos p = (SizeMattersGame.Pos)obj;
		
		DisplayCorrectTouchAt(p);
	}
	
	protected override void ManageDelayedWrongTouch(Dictionary<string, object> data)
	{
		object obj;
		data.TryGetValue(kGameScene_TouchedObjIndex, out obj);
		SizeMattersGame.Pos p = (SizeMattersGame.Pos)obj;
		DisplayWrongTouchAt(p);
	}
	
	/// <summary>
	/// The light is the same whichever shape was tapped, and animations stay flagged as running
	/// until in0 + in1 has passed.
	/// </summary>
	void DisplayCorrectTouchAt(SizeMattersGame.Pos upOrDown)
	{
		SetNecessaryAnimsOverFalse();
		
		rightLight.gameObject.SetActive(true);
		// Cancelling first drops a fade-out still queued by UpdateUI, which would otherwise hide
		// the light after it fades in.
		Anims.Cancel(rightLight);
		
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(anims_lights_in0, 1f), Interpolation.type.SineIn), rightLight);
		
		ScheduleNecessaryAnimsOverTrue(anims_lights_in0 + anims_lights_in1);
	}
	
	void DisplayWrongTouchAt(SizeMattersGame.Pos upOrDown)
	{
		SetNecessaryAnimsOverFalse();
		
		wrongLight.gameObject.SetActive(true);
		Anims.Cancel(wrongLight);
		
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(anims_lights_in0, 1f), Interpolation.type.SineIn), wrongLight);
		
		ScheduleNecessaryAnimsOverTrue(anims_lights_in0 + anims_lights_in1);
	}
	
	/// <summary>
	/// The correct answer is the index carried in the level params.
	/// </summary>
	protected override void DoSimulateCorrectAnswer()
	{
		DispatchEvent(new SingleTouch(correctIndex));
	}
	
	/// <summary>
	/// A wrong answer is simulated with index 0, which is neither of the values the touch handlers
	/// send.
	/// </summary>
	protected override void DoSimulateWrongAnswer()
	{
		DispatchEvent(new SingleTouch(0));
	}
	
	public override bool AnswerIsGradual { get {return false;} }
	#endregion
}
