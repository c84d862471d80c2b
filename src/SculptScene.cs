/*
 * Runs one tile-grid puzzle scene: UpdateUI reads the level parameters and swaps two tile
 * containers, so the new grid slides in while the previous one slides out. It then builds square
 * tile sprites through a texture manager backed by an object pool. Timed callbacks chain
 * StartFadeOut, which closes the hatch doors, to CrossDelay and then to StartFadeIn, which
 * dispatches an event; OnTilesUpdated later refreshes the sprites and reopens the doors.
 * OnTouchOff turns taps into row/column lists sent as VectorMultiTouch events.
 * DisplayCorrectTouchAt breaks single tiles, and on a loss tiles break ring by ring outward from
 * the wrong tap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;

public class SculptScene : GameScene {

/******************** Inspector ********************/

	// inspector attributes

	public UISprite RightLight, WrongLight;
	/// <summary>
	/// SetCorrectAtlas gives atlasTile to sprite names containing "v" and atlasBorder to the rest;
	/// the break animation always draws from atlasBorder.
	/// </summary>
	public UIAtlas atlasTile, atlasBorder;
	
	/// <summary>
	/// Closed positions are captured from these transforms in Initialize; the open position is the
	/// closed one moved outward by hatchDoorWidth.
	/// </summary>
	public Transform DoorLeft, DoorLeftShad;
	public Transform DoorRight, DoorRightShad;
	
	public UISprite DoorShadowL, DoorShadowR;
	/// <summary>
	/// The clipOffset.x of these panels is 0 when closed and -/+hatchDoorWidth when open; the
	/// parent of DoorOutShadowR is switched on only while the doors move.
	/// </summary>
	public UIPanel DoorOutShadowL,DoorOutShadowR;

	/// <summary>
	/// The two containers trade roles each level in SwitchTileContainers: current holds the new
	/// grid, prev holds the old grid as it slides away.
	/// </summary>
	public Transform currentTileContainer;
	public Transform prevTileContainer;


	/// <summary>
	/// Crack sprites are swapped together with the containers, so crack1/crack2 always belong to
	/// currentTileContainer.
	/// </summary>
	public UISprite crack2;
	public UISprite crack1;
	public UISprite crack2prev;
	public UISprite crack1prev;

	public GameObject tilePrefab;
	/// <summary>
	/// Parented under allTiles and prefilled with 200 sprites by FillSpritePools; the texture
	/// manager draws from it and returns to it through GetFromPool and SetOnPool.
	/// </summary>
	ObjectPool SpritePool;

	// inspector variables
	public AudioClip SND_ID_SCULPT_GATES_CLOSE;
	public AudioClip SND_ID_SCULPT_GATES_OPEN;
	public AudioClip SND_ID_SCULPT_NEW_LEVEL_SLIDE;
	public AudioClip SND_ID_SCULPT_TILE_BREAK;
	public AudioClip SND_ID_SCULPT_ALL_TILES_BREAK;


/******************** Private Variable ********************/

	// private variables

	Vector2 TOTAL_GRID_SIZE;

	/// <summary>
	/// Side length of one square tile, set in SetGrid to the smaller of the per-row and per-column
	/// fits.
	/// </summary>
	Vector2 tileSize;

	/// <summary>
	/// gridLeft and gridBottom are the lower-left corner of a TOTAL_GRID_SIZE square centred on the
	/// container origin.
	/// </summary>
	float gridTop, gridBottom, gridLeft, gridRight;
    
    /// <summary>
    /// The current level's tile set; a broken tile has tileType set to 0.
    /// </summary>
    TerrainTileSet shapeMatrix;
    TerrainTileSet tileSet;
	
	// List
	List<Vector3> gridPositions;
	/// <summary>
	/// Every tile sprite built for the current level; ClearSprites and Cleanup return these to the
	/// pool.
	/// </summary>
	List<UISprite> shapeSprites;
	List<UISprite> markSprites;
	

	/// <summary>
	/// Indexed [row, col]; SetGrid moves the old grid into prevTileSpriteGrid so PoolOldSprites can
	/// reclaim it after the slide.
	/// </summary>
	UISprite[,] tileSpriteGrid = null;
	UISprite[,] prevTileSpriteGrid = null;

	/// <summary>
	/// Pool parent; cleanup treats a sprite already under allTiles as pooled and skips it.
	/// </summary>
	public Transform allTiles;

/******************** ZENLALIAScene ********************/

	int gridStyle = 0;

	/// <summary>
	/// Indexed by gridStyle as the total grid size in pixels, after Initialize adds 6 to even
	/// entries and 5 to odd ones, e.g. 300, 300 becomes 306, 305.
	/// </summary>
	int[] supportedGridSizes;
	ZENLALIAGameSceneTextureMgr textureMgr;

	/// <summary>
	/// Holds the column in x and the row in y.
	/// </summary>
	Vector3 wrongTileTappedPos;

	/// <summary>
	/// Time between queued breaks on a loss, equal to the total break delay divided by the number
	/// of queued tiles.
	/// </summary>
	float finishBreakAnimDelayStep = 0f;
	/// <summary>
	/// Cells to break on a loss, stored as (col, row), nearest to the wrong tap first.
	/// </summary>
	List<Vector3> tileCoordsToBreakOnFinish;

	float prevCrack1Rot;
	float prevCrack2Rot;

	/// <summary>
	/// Distance in pixels the doors and shadow clips travel between closed and open.
	/// </summary>
	int hatchDoorWidth = 0;

	Vector3 hatchDoorLclosedPos;
	Vector3 hatchDoorRclosedPos;

	float animsOpenHatchDur;
	float animsCloseHatchDur;
	
	int hatchDoorsOffset = 0;
	int hatchDoorShadowWidth = 0;
	
	float breakListInterval = 0f;

	/// <summary>
	/// Compared with TileTypeSculpt.Filled to choose the break-animation frame prefix.
	/// </summary>
	int thisLevelTileType;
	public bool introWasPlayed = false;

	/// <summary>
	/// in0 and in1 are the fade-in time and hold delay of a result light; out0 and out1 are the
	/// delay and duration of the fade-out at level start.
	/// </summary>
	float anims_lights_in0;
	float anims_lights_in1;
	float anims_lights_out0;
	float anims_lights_out1;

	/// <summary>
	/// Flat row-major list read at i * GRID_COLS + j by the answer simulations.
	/// </summary>
	List<int> tileTypeMatrix;

	/// <summary>
	/// Holds the presentation interval UpdateUI derives from the piece count; before the first
	/// UpdateUI it holds whatever value the base scene starts with.
	/// </summary>
	public float GetIntroDuration() {
		return animsIntervalsInitScreenPresentation;
	}

/************************* end of the inspector *************************/

	public override void Initialize() {

		base.Initialize();

		// The loop steps by two and writes i + 1, so the configured array needs an even length.
		supportedGridSizes = Vars.i.GetIntArray("Sculpt_supported_grid_pixels");
		for (int i = 0; i < supportedGridSizes.Length; i+=2) {
			supportedGridSizes[i] += 6;
			supportedGridSizes[i+1] += 5;
		}

		animsIntervalsInitScreenDisableSkip = Vars.i.GetFloat("Sculpt_anims_intervals_init_screen_disable_skip");
			// secs to disable skip
		animsIntervalsFadeIn = Vars.i.GetFloat("Sculpt_fade_in_dur");
			// secs to ease the scene out on fase in (first fase)
		animsIntervalsCrossDelay = Vars.i.GetFloat("Sculpt_cross_fade");
			// secs to wait before triggerign the second part of the swap
		animsIntervalsFadeOut = Vars.i.GetFloat("Sculpt_fade_out_dur");
			// secs to ease the scene on on fade out (second fase)

		tileCoordsToBreakOnFinish = new List<Vector3>();

		animsOpenHatchDur = Vars.i.GetFloat("Sculpt_anims_open_hatch_duration");
		animsCloseHatchDur = Vars.i.GetFloat("Sculpt_anims_close_hatch_duration");
		hatchDoorsOffset = Vars.i.GetInt("Sculpt_hatch_doors_h_offset"); 

		anims_lights_in0 = Vars.i.GetFloat("Sculpt_anims_lights_in_0");
		anims_lights_in1 = Vars.i.GetFloat("Sculpt_anims_lights_in_1");
		anims_lights_out0 = Vars.i.GetFloat("Sculpt_anims_light_out_0");
		anims_lights_out1 = Vars.i.GetFloat("Sculpt_anims_light_out_1");
		// The pool and the closed door positions must exist before CloseHatchDoorsNoAnim and
		// before any door animation reads them.
		SpritePool = new ObjectPool(allTiles);
		hatchDoorLclosedPos = DoorLeft.transform.localPosition;
		hatchDoorRclosedPos = DoorRight.transform.localPosition;

		hatchDoorWidth = 300;


		// The texture manager receives the pool callbacks, so the sprites it hands out and takes
		// back always pass through SpritePool.
		textureMgr = new ZENLALIAGameSceneTextureMgr(GetFromPool, SetOnPool);

		// These names match the break-frame prefixes chosen in BreakingCorrectTileAnim.
		textureMgr.AddTileTypeName("brick", 1);
		textureMgr.AddTileTypeName("white_brick", 2);
		
		// The scene starts with the doors shut and no pending animation.
		CloseHatchDoorsNoAnim();
	}

	private void FillSpritePools() {
		// Each prefilled sprite is created as a child of allTiles.
		for (int i = 0; i < 200; ++i) {
			SpritePool.PoolObject(CreateTileSprite(allTiles));
		}
	}
	
	/// <summary>
	/// This overload is the pool's factory when it runs empty; sprites made through it are parented
	/// to currentTileContainer.
	/// </summary>
	private GameObject CreateTileSprite() {
		return CreateTileSprite(currentTileContainer);
	}
	private GameObject CreateTileSprite(Component container) {
		return NGUITools.AddChild(container.gameObject, tilePrefab.gameObject);
	}
	
	/// <summary>
	/// Resets the name to empty, alpha to 1 and active state, so a recycled sprite shows nothing
	/// until the caller gives it a frame.
	/// </summary>
	private UISprite GetFromPool() {
		UISprite sprite = SpritePool.GetObject(CreateTileSprite).GetComponent<UISprite>();
		sprite.spriteName = string.Empty;
		sprite.alpha = 1;
		sprite.gameObject.SetActive(true);
		return sprite;
	}

	/// <summary>
	/// Children are pooled before their parent, walking from the last index so the remaining
	/// indices stay valid if pooling detaches a child.
	/// </summary>
	private void SetOnPool (GameObject s) {
        for (int i = s.transform.childCount - 1; i >= 0; --i) {
            SetOnPool(s.transform.GetChild(i).gameObject);
        }
        SpritePool.PoolObject(s);
	}

	/// <summary>
	/// The UISprite overload is the form used as the completion callback of the break animation.
	/// </summary>
	private void SetOnPool (UISprite s) {
        for (int i = s.transform.childCount - 1; i >= 0; --i) {
            SetOnPool(s.transform.GetChild(i).gameObject);
        }
        SpritePool.PoolObject(s.gameObject);
	}

	protected override void InitUICustom() {
			FillSpritePools();
	}

	/// <summary>
	/// Both branches run the same setup; a restart first runs Cleanup and refills the pool.
	/// SwitchTileContainers must come before SetGrid and AddInitialSprites so new sprites land in
	/// the container that slides in, and SetGrid must come before AddInitialSprites because
	/// building a sprite reads tileSize and gridPositions.
	/// </summary>
	public override bool UpdateUI (LevelParams parameters) {

		if (!restarted) {
			Debug.Log("STARTING NEW");

			SculptLevelParams sculptLvlParams = (SculptLevelParams) parameters;

			GRID_COLS = sculptLvlParams.gridColumns;
			GRID_ROWS = sculptLvlParams.gridRows;
			shapeMatrix = sculptLvlParams.tileSet;
			int thisLevelShapePieces = sculptLvlParams.shapePieces;
			gridStyle = sculptLvlParams.thisGridStyle;

			thisLevelTileType = sculptLvlParams.thisLvlBrickType;
			
			tileTypeMatrix = sculptLvlParams.shapeMatrix;
			
			Range pieceRange = Vars.i.GetRange("Sculpt_shape_pieces");
			Range animsRange = Vars.i.GetRange("Sculpt_anims_presentation_dur");
			int rangeMax = (int) pieceRange.max;
			int rangeMin = (int) pieceRange.min;
			// Maps the level's piece count from the configured piece range onto the
			// presentation-duration range.
			animsIntervalsInitScreenPresentation = animsRange.InterpolateRange(rangeMin, rangeMax, thisLevelShapePieces);

			// gridStyle indexes the adjusted size array directly, so a style outside it throws.
			int totalGridSize = supportedGridSizes[gridStyle];
			TOTAL_GRID_SIZE = new Vector2 (totalGridSize, totalGridSize);

			SwitchTileContainers();

			SetGrid ();

			AddInitialSprites();

			introWasPlayed = false;

			// The intro closes after the door-open time plus the presentation time; skipping
			// becomes possible once the door-open time has passed.
			CallFunc(StartFadeOut, animsIntervalsInitScreenPresentation + animsOpenHatchDur);
			CallFunc(EnableSkip, animsOpenHatchDur);

			tileCoordsToBreakOnFinish.Clear();

			isTouchEnabled = true;
			
			// The doors snap open with no animation, so the new grid shows at once.
			OpenHatchDoorsNoAnim();

			// lights graphics not visible
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn), WrongLight, anims_lights_out0);
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn), RightLight, anims_lights_out0);
		} else {
			restarted = false;
			Debug.Log ("RESTARTING");

				// Cleanup empties the pool, so FillSpritePools must follow before any sprite is
				// requested.
				Cleanup();
			
			FillSpritePools();

			SculptLevelParams sculptLvlParams = (SculptLevelParams) parameters;

			GRID_COLS = sculptLvlParams.gridColumns;
			GRID_ROWS = sculptLvlParams.gridRows;
			shapeMatrix = sculptLvlParams.tileSet;
			int thisLevelShapePieces = sculptLvlParams.shapePieces;
			gridStyle = sculptLvlParams.thisGridStyle;

			thisLevelTileType = sculptLvlParams.thisLvlBrickType;
			
			tileTypeMatrix = sculptLvlParams.shapeMatrix;
			
			Range pieceRange = Vars.i.GetRange("Sculpt_shape_pieces");
			Range animsRange = Vars.i.GetRange("Sculpt_anims_presentation_dur");
			int rangeMax = (int) pieceRange.max;
			int rangeMin = (int) pieceRange.min;
			animsIntervalsInitScreenPresentation = animsRange.InterpolateRange(rangeMin, rangeMax, thisLevelShapePieces);

			int totalGridSize = supportedGridSizes[gridStyle];
			TOTAL_GRID_SIZE = new Vector2 (totalGridSize, totalGridSize);

			SwitchTileContainers();

			SetGrid ();

			AddInitialSprites();

			introWasPlayed = false;
			
			CallFunc(StartFadeOut, animsIntervalsInitScreenPresentation + animsOpenHatchDur);
			CallFunc(EnableSkip, animsOpenHatchDur);

			tileCoordsToBreakOnFinish.Clear();
			
			isTouchEnabled = true;
			
			OpenHatchDoorsNoAnim();

			// lights graphics not visible
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn), WrongLight, anims_lights_out0);
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.FadeTo(anims_lights_out1, 0f), Interpolation.type.SineIn), RightLight, anims_lights_out0);
		
		}
		return true;

	}

/******************** Mechanics ********************/

	void SwitchTileContainers() {
		// Swaps the container roles and activates the new current one; the outgoing container is
		// deactivated later in PoolOldSprites.
		Transform tmpTileContainer = currentTileContainer;
		currentTileContainer = prevTileContainer;
		prevTileContainer = tmpTileContainer;


		UISprite tmpCrack = crack1prev;
		crack1prev = crack1;
		crack1 = tmpCrack;

		tmpCrack = crack2prev;
		crack2prev = crack2;
		crack2 = tmpCrack;

		currentTileContainer.gameObject.SetActive(true);
	}

	// hatch doors
	void CloseHatchDoors() {
			// Necessary animations are marked unfinished here and scheduled as finished after the
			// close time.
			SetNecessaryAnimsOverFalse();
			SchedulePausableSound(SND_ID_SCULPT_GATES_CLOSE, false);

			// Activating before CancelAndFinish lets a pending SetActive(false) on this parent
			// run; activating again afterwards undoes it so the panel shows during the new motion.
			DoorOutShadowR.transform.parent.gameObject.SetActive(true);
			Anims.CancelAndFinish(DoorOutShadowR.transform.parent.gameObject);
			DoorOutShadowR.transform.parent.gameObject.SetActive(true);

			DoorLeft.gameObject.SetActive(true);
			// Doors return to their closed positions over the full time while their shadows fade
			// in over half of it.
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(animsCloseHatchDur, hatchDoorLclosedPos), Interpolation.type.SineOut), DoorLeft);
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsCloseHatchDur / 2f, 1f), Interpolation.type.SineOut), DoorShadowL);

			DoorRight.gameObject.SetActive(true);
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(animsCloseHatchDur, hatchDoorRclosedPos), Interpolation.type.SineOut), DoorRight);			
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsCloseHatchDur / 2f, 1f), Interpolation.type.SineOut), DoorShadowR);

			Anims.Perform(new Anims.ActionEase(new Anims.ClipOffsetTo(animsCloseHatchDur, new Vector2(0, DoorOutShadowL.clipOffset.y)), Interpolation.type.SineOut), DoorOutShadowL);

			Anims.Perform(new Anims.ActionEase(new Anims.ClipOffsetTo(animsCloseHatchDur, new Vector2(0, DoorOutShadowR.clipOffset.y)), Interpolation.type.SineOut), DoorOutShadowR);
			// The shadow parent switches off 0.05 s after the motion ends, so the last frame is
			// drawn first.
			Anims.PerformAfterDelay(new Anims.SetActive(false), DoorOutShadowR.transform.parent.gameObject, animsCloseHatchDur + 0.05f);

			ScheduleNecessaryAnimsOverTrue(animsCloseHatchDur);
	}

	void OpenHatchDoors() {
			SetNecessaryAnimsOverFalse();
			SchedulePausableSound(SND_ID_SCULPT_GATES_OPEN, false);

			DoorOutShadowR.transform.parent.gameObject.SetActive(true);
			Anims.CancelAndFinish(DoorOutShadowR.transform.parent.gameObject);
			DoorOutShadowR.transform.parent.gameObject.SetActive(true);

			DoorLeft.gameObject.SetActive(true);
			// Each door slides outward by hatchDoorWidth and then deactivates; with a width of 300
			// the left door ends at closed.x - 300 and its clip at x = -300.
			Anims.Perform(new Anims.Action[] {
			new Anims.ActionEase(new Anims.MoveTo(animsOpenHatchDur, hatchDoorLclosedPos + Vector3.left * hatchDoorWidth), Interpolation.type.SineIn), 
			new Anims.SetActive(DoorLeft.gameObject, false) }, DoorLeft);
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsOpenHatchDur, 0f), Interpolation.type.SineIn), DoorShadowL);

			DoorRight.gameObject.SetActive(true);
			Anims.Perform(new Anims.Action[] {
			new Anims.ActionEase(new Anims.MoveTo(animsOpenHatchDur, hatchDoorRclosedPos + Vector3.right * hatchDoorWidth), Interpolation.type.SineIn), 
			new Anims.SetActive(DoorRight.gameObject, false) }, DoorRight);
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsOpenHatchDur, 0f), Interpolation.type.SineIn), DoorShadowR);

			Anims.Perform(
				new Anims.ActionEase(new Anims.ClipOffsetTo(animsOpenHatchDur, new Vector2(-hatchDoorWidth, DoorOutShadowL.clipOffset.y)), Interpolation.type.SineIn),
				DoorOutShadowL
			);

			Anims.Perform(
				new Anims.ActionEase(new Anims.ClipOffsetTo(animsOpenHatchDur, new Vector2(hatchDoorWidth, DoorOutShadowR.clipOffset.y)), Interpolation.type.SineIn),
				DoorOutShadowR
			);
			Anims.PerformAfterDelay(new Anims.SetActive(false), DoorOutShadowR.transform.parent.gameObject, animsOpenHatchDur + 0.05f);

			ScheduleNecessaryAnimsOverTrue(animsOpenHatchDur);
	}

	/// <summary>
	/// Cancel, not CancelAndFinish: a pending SetActive(false) on the shadow parent is dropped, so
	/// the parent stays active with the doors shut.
	/// </summary>
	void CloseHatchDoorsNoAnim() {
			
		DoorOutShadowR.transform.parent.gameObject.SetActive(true);
		Anims.Cancel(DoorOutShadowR.transform.parent.gameObject);
		
		DoorLeft.transform.localPosition = hatchDoorLclosedPos;
		DoorRight.transform.localPosition = hatchDoorRclosedPos;
		DoorShadowR.alpha = 1;
		DoorShadowL.alpha = 1;
		DoorOutShadowL.clipOffset = new Vector2(0, DoorOutShadowL.clipOffset.y);
		DoorOutShadowR.clipOffset = new Vector2(0, DoorOutShadowR.clipOffset.y);

	}
	
	/// <summary>
	/// Sets the final open state directly and hides the shadow parent, matching where
	/// OpenHatchDoors ends.
	/// </summary>
	void OpenHatchDoorsNoAnim() {

		DoorOutShadowR.transform.parent.gameObject.SetActive(true);
		Anims.Cancel(DoorOutShadowR.transform.parent.gameObject);

		DoorLeft.transform.localPosition = hatchDoorLclosedPos + Vector3.left * hatchDoorWidth;
		DoorRight.transform.localPosition = hatchDoorRclosedPos + Vector3.right * hatchDoorWidth;
		DoorShadowR.alpha = 0;
		DoorShadowL.alpha = 0;
		DoorOutShadowL.clipOffset = new Vector2(-hatchDoorWidth, DoorOutShadowL.clipOffset.y);
		DoorOutShadowR.clipOffset = new Vector2(hatchDoorWidth, DoorOutShadowR.clipOffset.y);
		
		DoorOutShadowR.transform.parent.gameObject.SetActive(false);
	}

	void AddInitialSprites() {

		SchedulePausableSound(SND_ID_SCULPT_NEW_LEVEL_SLIDE, false);
			
		// travelFactor is the configured value plus 1; a value of 799 makes the new grid start 800
		// units up while the old one moves 800 units down.
		float floorTravelDur = Vars.i.GetFloat("Sculpt_anims_floor_travel_dur");
		int travelFactor = Vars.i.GetInt("Sculpt_anims_floor_travel") + 1;

		// Neighbours are resolved on the tile set before the texture manager is given it and asked
		// for sprites.
		shapeMatrix.ResolveTileNeighbours();
        textureMgr.tileSet = shapeMatrix;
        shapeSprites = new List<UISprite>();
        
		for (int i = 0; i < GRID_ROWS; ++i) {
			for (int j = 0; j < GRID_COLS; ++j) {
				BuildTileSpriteFor(i, j);
			}
		}

		markSprites = new List<UISprite>();

		// Pending movement is finished first so a leftover MoveTo cannot override the new start
		// position.
		Anims.CancelAndFinish(currentTileContainer);

		currentTileContainer.transform.localPosition = Vector3.up * travelFactor;
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(floorTravelDur, Vector3.zero), Interpolation.type.SineInOut), currentTileContainer);
		Anims.CancelAndFinish(prevTileContainer);


		// The old container slides out only when firstLevelplayed is set.
		if (firstLevelplayed) {
			prevTileContainer.transform.localPosition = Vector3.zero;
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(floorTravelDur, Vector3.down * travelFactor), Interpolation.type.SineInOut), prevTileContainer);
		}

		// Once the slide is over, PoolOldSprites reclaims the previous grid and hides its
		// container.
		Anims.PerformAfterDelay(new Anims.Callback(PoolOldSprites), currentTileContainer, floorTravelDur);

		
		int index1, index2;
		// index1 is 0..5 and index2 is 0..6, redrawn until they differ by at least 4, e.g. (1, 5)
		// is kept and (2, 5) is redrawn, so the two crack offsets are drawn from far-apart
		// entries.
		do {
			index1 = UnityEngine.Random.Range(0, 6);
			index2 = UnityEngine.Random.Range(0, 7);
		} while (Mathf.Abs(index1 - index2) <= 3);

		Vector3 pos1 = Vars.i.GetPoint3("Sculpt_crack_offs" + index1);
		Vector3 pos2 = Vars.i.GetPoint3("Sculpt_crack_offs" + index2);

		// Each offset moves half of crack1's size toward the centre: x = 100 with width 40 becomes
		// 80; Mathf.Sign(0) is 1, so an x of 0 moves right.
		pos1.x += (crack1.CalculateBounds().size.x / 2f) * Mathf.Sign(-pos1.x);
		pos2.x += (crack1.CalculateBounds().size.x / 2f) * Mathf.Sign(-pos2.x);
		pos2.y += (crack1.CalculateBounds().size.y / 2f) * Mathf.Sign(-pos2.y);

		crack1.transform.localPosition = pos1;
		crack2.transform.localPosition = pos2;

		// Each crack has a 50% chance of being turned 180 degrees.
		if (UnityEngine.Random.Range(0, 100) < 50) {
			crack1.transform.eulerAngles = Vector3.forward * 180f;
		}

		if (UnityEngine.Random.Range(0, 100) < 50) {
			crack2.transform.eulerAngles = Vector3.forward * 180f;
		}
	}

	/// <summary>
	/// Returns every non-null sprite of the previous grid to the pool, drops the grid reference and
	/// hides the old container.
	/// </summary>
	void PoolOldSprites() {
		if (prevTileSpriteGrid != null) {
			UISprite newSprite;
			UISprite[,] pArray = prevTileSpriteGrid;
			int rows = pArray.GetLength(0);
			int columns = pArray.GetLength(1); 
			for (int i = 0; i < rows; ++i) {
				for (int j = 0; j < columns; ++j) {
					newSprite = pArray[i, j];
					if (newSprite != null) {
						SetOnPool(newSprite);
					}
				}
			}
			prevTileSpriteGrid = null;
		}
		prevTileContainer.gameObject.SetActive(false);
	}

	/// <summary>
	/// A null third argument makes the texture manager produce a fresh sprite. The scale is
	/// tileSize.x / default tile size, e.g. 51 / 102 = 0.5, and the position index i * GRID_COLS +
	/// j matches the order used in SetGrid.
	/// </summary>
	void BuildTileSpriteFor (int i, int j) {
		UISprite newSprite = textureMgr.GetSpriteForTileIn(i, j, null);
		newSprite.transform.parent = currentTileContainer;
		int DEFAULT_TILE_SIZE = Vars.i.GetInt("Sculpt_default_tile_size");
		newSprite.transform.localScale = Vector3.one * (tileSize.x / DEFAULT_TILE_SIZE);
		SetCorrectAtlas(newSprite);

		tileSpriteGrid[i, j] = newSprite;
		newSprite.transform.localPosition = gridPositions[i * GRID_COLS + j];
		shapeSprites.Add(newSprite);
	}

	/// <summary>
	/// Children are handled first through recursion; a sprite with an empty name gets a null atlas
	/// and draws nothing.
	/// </summary>
	void SetCorrectAtlas (UISprite sprite) {
		for (int i = 0; i < sprite.transform.childCount; ++i) {
			SetCorrectAtlas(sprite.transform.GetChild(i).GetComponent<UISprite>());
		}
		if (sprite.spriteName.Length > 0) {
			sprite.atlas = sprite.spriteName.Contains("v") ? atlasTile : atlasBorder;
		} else {
			sprite.atlas = null;
		}
	}


	/// <summary>
	/// The width share uses rows and the height share uses columns, and the smaller wins. Example:
	/// total 306, 3 rows, 6 columns gives 102 and 51, so both become 51; with gridLeft = gridBottom
	/// = -153, cell (0, 0) is centred at (-127.5, -127.5).
	/// </summary>
	void SetGrid() {
		tileSize.x = TOTAL_GRID_SIZE.x / GRID_ROWS;
		tileSize.y = TOTAL_GRID_SIZE.y / GRID_COLS;
		if (tileSize.y < tileSize.x) {
			tileSize.x = tileSize.y;
		} else {
			tileSize.y = tileSize.x;
		}
		// The outgoing grid is kept for PoolOldSprites; every new cell starts null until
		// BuildTileSpriteFor fills it.
		prevTileSpriteGrid = tileSpriteGrid;
		tileSpriteGrid = new UISprite[GRID_ROWS, GRID_COLS];
		gridLeft = -TOTAL_GRID_SIZE.x / 2f;
		
		gridBottom = -TOTAL_GRID_SIZE.y / 2f;
		
		gridPositions = new List<Vector3>();
		for (int row = 0; row < GRID_ROWS; row++) {
			for (int col = 0; col < GRID_COLS; col++) {
				tileSpriteGrid[row, col] = null;
				gridPositions.Add(new Vector3(gridLeft + (col + 0.5f) * tileSize.x,
				                              gridBottom + (row + 0.5f) * tileSize.y));
			}
		}
	}

	public override void SkipIntro () {
		
		Anims.Cancel(GetComponent<Collider2D>());

		// Clearing the wait flag first lets StartFadeOut run straight away.
		waitingForNextPhaseSkip = false; //restoring skip ability for the UnLoad process
		StartFadeOut();
	}

	/// <summary>
	/// GAME_IS_OVER and introWasPlayed stop a second run, so a skip and the scheduled call cannot
	/// both close the doors. The doors close now, CrossDelay follows after the fade-in interval,
	/// and StartFadeIn follows after the cross delay.
	/// </summary>
	void StartFadeOut() {
		if (GAME_IS_OVER) {
			return;
		}
		
		if (introWasPlayed) {
			return;
		}

		waitingForNextPhaseSkip = false;

		CallFunc(CrossDelay, animsIntervalsFadeIn);

		CloseHatchDoors();

		introWasPlayed = true;
	}
	
	void CrossDelay() {
		
		if (GAME_IS_OVER) {
			return;
		}

		CallFunc(StartFadeIn, animsIntervalsCrossDelay);
	}
	
	void StartFadeIn() {
		
		if (GAME_IS_OVER) {
			return;
		}
		
		DispatchEvent (new ZENLALIA.Model.Events.SculptAwayStartFadeIn ());
	}
	
	/// <summary>
	/// After the sprites are refreshed, each child sprite fades from 0 to 1 over the fade-out
	/// interval; controls come back after the same interval while the doors open.
	/// </summary>
	public void OnTilesUpdated() {
		UpdateAllTileSprites();
		foreach (UISprite tile in shapeSprites) {
			for (int i = 0; i < tile.transform.childCount; ++i) {
				UISprite child = tile.transform.GetChild(i).GetComponent<UISprite>();
				child.alpha = 0f;
				Anims.Perform(new Anims.FadeTo(animsIntervalsFadeOut, 1f), child);
			}
		}
		CallFunc(EnableControls, animsIntervalsFadeOut);
		OpenHatchDoors();
	}

	/// <summary>
	/// Passes each existing sprite back to the texture manager for reuse; null cells are skipped.
	/// </summary>
	void UpdateAllTileSprites() {
		int actual = 0;
		for (int i = 0; i < GRID_ROWS; ++i) {
			for (int j = 0; j < GRID_COLS; ++j) {
				UISprite thishCell = GetTileSpriteAt(i, j);
				if (thishCell == null)
					continue;
				++actual;
				SetCorrectAtlas(textureMgr.GetSpriteForTileIn(i, j, thishCell));
			}
		}
	}

	UISprite GetTileSpriteAt (int row, int col) {
		return tileSpriteGrid[row, col];
	}
	
	/// <summary>
	/// Sets the tile to type 0, refreshes the 3x3 block around it and lays a break animation over
	/// the cell's parent, position and scale; the cell must hold a sprite.
	/// </summary>
	void BreakTileAt (int row, int col) {

		TerrainTile tile = shapeMatrix.GetTileAtRow(row, col);
		tile.tileType = 0;
		UpdateTileSpritesAroundRow(row, col);
		UISprite obj = BreakingCorrectTileAnim();
		UISprite thishCell = GetTileSpriteAt(row, col);
		obj.transform.parent = thishCell.transform.parent;
		obj.transform.localPosition = thishCell.transform.localPosition;
		obj.transform.localScale = thishCell.transform.localScale;
	}

	/// <summary>
	/// Builds nFrames names from frame 2 onward plus a final empty frame; with 3 frames that is
	/// brick_break_2, brick_break_3, brick_break_4 and an empty name, each shown duration / 3. The
	/// sprite then returns to the pool.
	/// </summary>
	UISprite BreakingCorrectTileAnim() {

		float duration = Vars.i.GetFloat("Sculpt_breaking_tile_dur");
		int nFrames = Vars.i.GetInt("Sculpt_breaking_tile_frames");

		string initTile;
		if (thisLevelTileType == TileTypeSculpt.Filled) {
			initTile = "brick";
		} else {
			initTile = "white_brick";
		}
			
		int animstartframe = 2;
		string[] animFrames = new string[nFrames + 1];
		for(int i = 0; i < nFrames; i++) {

			string temp = initTile + "_break_" + (i + animstartframe);
			animFrames[i] = temp;
		}
		animFrames[animFrames.Length - 1] = string.Empty;

		UISprite obj = GetFromPool();
		obj.atlas = atlasBorder;
		obj.enabled = true;
		Anims.Perform(new Anims.Action[] {
			new Anims.Animation(duration / (animFrames.Length - 1), animFrames, false, 1f),
			new Anims.CallbackT<UISprite>(SetOnPool, obj)
		}, obj);
		return obj;
	}

	/// <summary>
	/// Only cells within one row and one column of the target are refreshed, and off-grid cells
	/// never occur; for (0, 0) that is the four cells (0..1, 0..1).
	/// </summary>
	void UpdateTileSpritesAroundRow(int row, int col) {
		int actual = 0;
		for (int i = 0; i < GRID_ROWS; ++i) {
			for (int j = 0; j < GRID_COLS; ++j) {
				if (j < col - 1 || j > col + 1 || i < row - 1 || i > row + 1) {
					continue;
				}
				UISprite thishCell = GetTileSpriteAt(i, j);
				if (thishCell == null)
					continue;
				++actual;
				SetCorrectAtlas(textureMgr.GetSpriteForTileIn(i, j, thishCell));
			}
		}
	}

	public void DisplayCorrectTouchAt (int row, int col) {
		SoundManager.instance.PlaySoundOnce(SND_ID_SCULPT_TILE_BREAK);
		BreakTileAt(row, col);
		//break tile
	}

	/// <summary>
	/// Only records the cell and plays the sound; the tiles break later in ShowLevelLost.
	/// </summary>
	public void DisplayWrongTouchAt(int row, int col) {
		wrongTileTappedPos = new Vector3(col, row);
		SoundManager.instance.PlaySoundOnce(SND_ID_SCULPT_ALL_TILES_BREAK);
	}

	/// <summary>
	/// Ring k keeps the cells exactly k rows or columns from the tap and skips the inner ones; ri
	/// counts each in-grid cell once, so the loop ends after every cell is visited. On a 3x3 grid
	/// tapped at (1, 1), ring 0 gives 1 cell and ring 1 gives 8, reaching 9. Only tiles with a
	/// non-zero type are queued.
	/// </summary>
	void AddBreakTilesFromCenterAtRow (int row, int col) {
		int ri = 0;
		int j = 0;
		int k = 0;

		float animTime = Vars.i.GetFloat("Sculpt_finish_break_anim_total_delay");

		int animBreaks = 0;
		finishBreakAnimDelayStep = 0f;


		while (ri < GRID_ROWS * GRID_COLS) {
			for (int c = col - k; c <= col + k; c++) {
				if (c < 0) {
					continue;
				}
				if (c > GRID_COLS - 1) {
					continue;
				}
				for (int r = row - j; r <= row + j; r++) {
					if (r < 0) {
						continue;
					}
					if (r > GRID_ROWS - 1) {
						continue;
					}
					if (Mathf.Abs(r - row) < j && Mathf.Abs(c - col) < k) {
						continue;
					}

					TerrainTile tile = shapeMatrix.GetTileAtRow(r, c);

					if (tile.tileType != 0) {
						animBreaks ++;
						tileCoordsToBreakOnFinish.Add(new Vector3(c, r));

					}
				ri ++;	
				}

			}
			k++;
			j++;
		}
		// With no tile queued, the step becomes infinite or NaN, but nothing is then scheduled
		// with it.
		finishBreakAnimDelayStep = animTime / animBreaks;
		animsIntervalsLostFadeOut += animTime;
	}

	/// <summary>
	/// Breaks the head of the queue, reading y as the row and x as the column, then schedules
	/// itself again until the queue is empty.
	/// </summary>
	void BreakNextTileOnFinish() {
		if (tileCoordsToBreakOnFinish == null || tileCoordsToBreakOnFinish.Count < 1) {
			return;
		}
		BreakTileAt((int)tileCoordsToBreakOnFinish[0].y, (int)tileCoordsToBreakOnFinish[0].x);
		tileCoordsToBreakOnFinish.RemoveAt(0);
		if (tileCoordsToBreakOnFinish.Count > 0) {
			CallFunc(BreakNextTileOnFinish, finishBreakAnimDelayStep);
		}
	}

	protected override void ShowLevelWon() {
		SetNecessaryAnimsOverFalse();
		base.ShowLevelWon ();

		// The right light fades in and then holds; necessary animations end after the win fade-out
		// interval.
		Anims.Cancel(RightLight);
		Anims.Perform(new Anims.Action[] {
			new Anims.ActionEase(new Anims.FadeTo(anims_lights_in0, 1f), Interpolation.type.SineIn),
			new Anims.Delay(anims_lights_in1)
		}, RightLight);
		
		ScheduleNecessaryAnimsOverTrue(animsIntervalsWinFadeOut);
	}

	protected override void ShowLevelLost () {
		SetNecessaryAnimsOverFalse();
		// The lost interval is reset, and AddBreakTilesFromCenterAtRow then lengthens it by the
		// total break time, so this order must hold before ScheduleNecessaryAnimsOverTrue reads
		// it; the first tile breaks at once.
		animsIntervalsLostFadeOut = Vars.i.GetFloat("Sculpt_anims_intervals_lose_fade_out");
		AddBreakTilesFromCenterAtRow((int)wrongTileTappedPos.y, (int)wrongTileTappedPos.x);

		BreakNextTileOnFinish();
		base.ShowLevelLost();
		Anims.Cancel(WrongLight);
		Anims.Perform(new Anims.Action[] {
			new Anims.ActionEase(new Anims.FadeTo(anims_lights_in0, 1f), Interpolation.type.SineIn),
			new Anims.Delay(anims_lights_in1)
		}, WrongLight);

		ScheduleNecessaryAnimsOverTrue(animsIntervalsLostFadeOut);
	}

	/// <summary>
	/// The pointer is divided by the root scale and shifted by the container parent's height, then
	/// tested against entry 1 of the grid-size table. With no touches that point is used; otherwise
	/// each touch is mapped to centred UI units, e.g. x = 810 on a 1080-wide screen gives 0.25 *
	/// currentScreenWidth.
	/// </summary>
	public void OnTouchOff() {
		if (!waitingForNextPhaseSkip && InteractionsAllowed && isTouchEnabled) {

			Vector2 finalPos;
	

			List<Vector2> globalTouches = new List<Vector2>(Input.touchCount);
				
			finalPos = UICamera.lastWorldPosition / transform.root.localScale.x;
		
			finalPos.y -= currentTileContainer.transform.parent.localPosition.y;

			if (finalPos.x > -supportedGridSizes[1] && finalPos.x < supportedGridSizes[1]
				 && finalPos.y > -supportedGridSizes[1] && finalPos.y < supportedGridSizes[1]) {
					if (Input.touchCount == 0) {
						globalTouches.Add(finalPos);
					} else {
						for (int i = 0; i < Input.touchCount; ++i) {
							finalPos = Input.touches[i].position;
							finalPos.x = (finalPos.x / Screen.width - 0.5f) * ResolutionHelper.currentScreenWidth;
							finalPos.y = (finalPos.y / Screen.height - 0.5f) * ResolutionHelper.currentScreenHeight;
							finalPos.y -= currentTileContainer.transform.parent.localPosition.y;
							globalTouches.Add(finalPos);
						}
					}
					foreach (Vector2 wPos in globalTouches) {
						List<Vector2> list = new List<Vector2>(4);
						// A cell is hit when the point lies inside a square of half-width
						// tileSize.x * threshold / 2 around its centre; a tile of 51 with a
						// threshold of 1 gives 25.5, which is exactly the cell.
						float _threshold = tileSize.x * Vars.i.GetFloat("Sculpt_anims_touch_threshold") / 2f;
						for (int i = 0; i < GRID_ROWS; ++i) {
							for (int j = 0; j < GRID_COLS; ++j) {
								Vector2 gridPos = (Vector2) gridPositions[(i * GRID_COLS) + j];
								
								if (wPos.x > gridPos.x - _threshold 
									 && wPos.x < gridPos.x + _threshold
									 && wPos.y > gridPos.y - _threshold
									 && wPos.y < gridPos.y + _threshold) {
										list.Add(new Vector2(i, j));
								}
							}
						}
						// One event goes out per touch point, listing every hit cell as (row,
						// col).
						if (list.Count > 0) {
							DispatchEvent (new ZENLALIA.Model.Events.VectorMultiTouch(list));
						}
					}
			}
		} else {
			// While the intro is waiting to be skipped, a tap ends it instead.
			if (waitingForNextPhaseSkip) SkipIntro();
		}
	}
	
	public bool CanTap() {
		return (!waitingForNextPhaseSkip) && InteractionsAllowed;
	}

	/// <summary>
	/// Sprites are pooled, grids dropped and cracks moved 1000 units up only when the game is over;
	/// the lists are cleared in every case.
	/// </summary>
	protected override void ClearSprites () {
		if (GAME_IS_OVER) {
			foreach (UISprite sprite in markSprites) {
				if (sprite != null && sprite.transform.parent != allTiles) {
					Anims.CancelAndFinish(sprite.gameObject);
					SetOnPool(sprite);
				}
			}

			foreach (UISprite sprite in shapeSprites) {
				if (sprite != null && sprite.transform.parent != allTiles)
				{
					Anims.CancelAndFinish(sprite.gameObject);
					SetOnPool(sprite);
				}
			}
			prevTileSpriteGrid = null;
			tileSpriteGrid = null;
			crack1.transform.localPosition = Vector3.up * 1000f;
			crack2.transform.localPosition = Vector3.up * 1000f;
			crack1prev.transform.localPosition = Vector3.up * 1000f;
			crack2prev.transform.localPosition = Vector3.up * 1000f;
		}
		
		markSprites.Clear();
		shapeSprites.Clear();
	}

	/// <summary>
	/// Objects are found by name, and each keeps its first 2, 3, 3 or 1 children; everything after
	/// them is destroyed. The sprites are then released as in ClearSprites, and the pool is
	/// emptied.
	/// </summary>
	private void Cleanup() {
		GameObject go = GameObject.Find("MidLayer");
		if (go != null) {
			Transform group = go.transform;
			if (group.childCount > 2) {
				for (int i = group.childCount - 1; i >= 2; --i) {
					Destroy(group.GetChild(i).gameObject);
				}
			}
		}
		GameObject go1 = GameObject.Find("MidLayer1Tiles1");
		if (go1 != null) {
			Transform group = go1.transform;
			if (group.childCount > 3) {
				for (int i = group.childCount - 1; i >= 3; --i) {
					Destroy(group.GetChild(i).gameObject);
				}
			}
		}
		GameObject go3 = GameObject.Find("MidLayer1Tiles2");
		if (go3 != null) {
			Transform group = go3.transform;
			if (group.childCount > 3) {
				for (int i = group.childCount - 1; i >= 3; --i) {
					Destroy(group.GetChild(i).gameObject);
				}
			}
		}
		GameObject go2 = GameObject.Find("gameUI");
		if (go2 != null) {
			Transform group = go2.transform;
			if (group.childCount > 1) {
				
				Destroy(group.GetChild(1).gameObject);
			}
		}

		foreach (UISprite sprite in markSprites) {
			if (sprite != null && sprite.transform.parent != allTiles) {
				Anims.CancelAndFinish(sprite.gameObject);
				SetOnPool(sprite);
			}
		}
		
		foreach (UISprite sprite in shapeSprites) {
			if (sprite != null && sprite.transform.parent != allTiles)
			{
				Anims.CancelAndFinish(sprite.gameObject);
				SetOnPool(sprite);
			}
		}

		prevTileSpriteGrid = null;
		tileSpriteGrid = null;
		crack1.transform.localPosition = Vector3.up * 1000f;
		crack2.transform.localPosition = Vector3.up * 1000f;
		crack1prev.transform.localPosition = Vector3.up * 1000f;
		crack2prev.transform.localPosition = Vector3.up * 1000f;
		
		markSprites.Clear();
		shapeSprites.Clear();

		SpritePool.Clean();
	}

	/// <summary>
	/// Sends a separate single-cell event for each ToChange cell, in row-major order, reusing one
	/// list.
	/// </summary>
	protected override void DoSimulateCorrectAnswer() {

		List<Vector2> listaPecas = new List<Vector2>();

		for (int i = 0; i < GRID_ROWS; i++) {
			for (int j = 0; j < GRID_COLS; j++) {
				if (tileTypeMatrix[i * GRID_COLS + j] == TileTypeSculpt.ToChange) {
					Vector2 pos = new Vector2(i, j);
					listaPecas.Add(pos);
					DispatchEvent (new ZENLALIA.Model.Events.VectorMultiTouch(listaPecas));
					listaPecas.Clear();
				}
			}
		}
	}
	/// <summary>
	/// break leaves only the inner loop, so the event lists the first ToChange cell of each row;
	/// ToChange at (0,1), (0,3) and (2,0) yields (0,1) and (2,0).
	/// </summary>
	protected override void DoSimulatePartialCorrectAnswer() {
		
		List<Vector2> listaPecas = new List<Vector2>();

		for (int i = 0; i < GRID_ROWS; i++) {
			for (int j = 0; j < GRID_COLS; j++) {
				if (tileTypeMatrix[i * GRID_COLS + j] == TileTypeSculpt.ToChange) {
					Vector2 pos = new Vector2(i, j);
					listaPecas.Add(pos);
					break;
				}
			}
		}
		DispatchEvent (new ZENLALIA.Model.Events.VectorMultiTouch(listaPecas));
	}

	/// <summary>
	/// Sends every cell that is not ToChange in one event.
	/// </summary>
	protected override void DoSimulateWrongAnswer()	{

		List<Vector2> listaPecas = new List<Vector2>();
		
		for (int i = 0; i < GRID_ROWS; i++) {
			for (int j = 0; j < GRID_COLS; j++) {
				if (tileTypeMatrix[i * GRID_COLS + j] != TileTypeSculpt.ToChange) {
					Vector2 pos = new Vector2(i, j);
					listaPecas.Add(pos);
				}
			}
		}
		DispatchEvent (new ZENLALIA.Model.Events.VectorMultiTouch(listaPecas));
	}
	
	public override bool AnswerIsGradual {
		get	{
			return true;
		}
	}
}
