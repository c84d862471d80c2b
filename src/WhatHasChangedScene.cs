/*
 * Runs one level of a spot-the-change grid round: UpdateUI reads the level parameters, lays out
 * tile centres, fills two item sprite sets from fixed pools, and snaps the hatch doors shut. A
 * chain of delayed calls then drives the round: BeginAnimations picks a transition from the grid
 * size stored by the previous level, AnimateLevelTransition moves the sliders and floor and opens
 * the doors, PlaySimpleIntro shows the starting items, and StartFadeOut, CrossDelay and
 * StartFadeIn swap them for the ending items before controls are enabled. Taps become lists of
 * (row, col) indices sent as events, and item textures live in an id-keyed cache that is pruned
 * between levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ZENLALIA.Model.Events;

using TinyJSON;
using ZENLALIA;

public class WhatHasChangedScene : GameScene {
    /// <summary>
    /// Transition kinds chosen by BeginAnimations: the board is unchanged, or it changes while the
    /// doors stay shut, or it changes in view after the doors open.
    /// </summary>
    private enum kGridUpdate {
        noChanges,
        changeWithClosed_doors,
        changeWithOpen_doors
    }
    private kGridUpdate thisLevelTransitionMode;	//used to determine which animation to play

	//Sounds Ids
	public AudioClip SND_ID_WHAT_CHANGED_GATES_OPEN;
	public AudioClip SND_ID_WHAT_CHANGED_GATES_CLOSE;
	public AudioClip SND_ID_WHAT_CHANGED_BOARD_EXPAND;
	public AudioClip SND_ID_WHAT_CHANGED_NEW_ITEMS;
	public AudioClip SND_ID_WHAT_CHANGED_TILE_TAP;

    // Set by Properties
    public Transform spriteContainer;
    private float animsSpecialLevelTransition;      //when transitioning from, lets say, a 4x4 to a 5x5 we play a special animation -> total duration of that animation
    private float animsSpecialLvlTransSlidersMovement;  //duration of the movement of the silders during a transition
    private float animsSpecialLvlTransGridMovement; //duration of the movement of the grid floor during a transition
    private float animsOpenHatchDoorsDur;       //duration of the open doors animation
    private float animsCloseHatchDoorsDur;		//duration of the close doors animation
    public UISprite doorR;
    public UISprite doorL;
    private UIPanel doorP;
    public UISprite sliderR;
    public UISprite sliderL;
    private UIPanel sliderRot;
    private UIPanel sliderP;
    public UITexture spritePrefab;
    public UISprite glowPrefab;

    private float doorWidth;
    private UIPanel boardShadow;
    private Transform board;
    public UISprite gridFloor;
    public UIPanel gridFloorContainer;
    private Vector2 originalGridSize;
    private Vector2 largelGridSize;

    //The idea of all these variables is that we store a transitionMode so that we know which animation to play next
    private int prevGridType;	//helps determine which animation to play by being set at the end of exery intro animation
    private int prevGridRows;   //helps determine which animation to play by being set at the end of exery intro animation
    private int prevGridCols;   //helps determine which animation to play by being set at the end of exery intro animation
    private Vector2 prevGridPos;//helps determine which animation to play by being set at the end of exery intro animation

    private int tileSize;

    //Speciailly animations sizes
    private float slideDoorWidth;
    private float shadowWidth;
    public UISprite[] lightBlubsROn = new UISprite[3];
    public UISprite[] lightBlubsLOn = new UISprite[3];
    private int sliderOffset;

    /// <summary>
    /// Row-major item indices into itemsPool, one per tile, where -1 marks an empty tile; index i
    /// is row i / GRID_COLS and column i % GRID_COLS.
    /// </summary>
    private int[]   itemsStart;
    private int[]   itemsEnd;
    /// <summary>
    /// Holds the same array object as itemsEnd (assigned in UpdateUI), so writes made by
    /// DoSimulatePartialCorrectAnswer also change itemsEnd.
    /// </summary>
    private int[]   simulationItemsEnd;
    private List<UITexture> itemSpritesEnd;
    private List<UITexture> itemSpritesStart;
    private List<int>   tileSprites;
    private List<UISprite> markSprites;

    /// <summary>
    /// Padding between tiles and around the grid edge, read from gridPaddings by the larger grid
    /// dimension.
    /// </summary>
    private float GRID_TILE_PAD;
    private Size2D TOTAL_GRID_SIZE;
    private Vector2[] gridPositions;
    private Size2D gridTileSize;
    private int totalTiles;
    private bool useSilhuettes;
    private bool useTiles;

    //Grid padding array indexed per grid max size [5,6,7]->[_,_,_,_,_,pad_5x5,pad_6x6,pad_7x7]
    private int GRID_MAX;
    private float animsIntervalsItemFadeInDuration;

    //This array stores the item sizes per canonic grid sizes [3,4,5,6,7]->[_,_,_,_,_,_,_,spr_7x7]
    private int[]   itemSizes;
    private float[] gridPaddings;
    /// <summary>
    /// Cache of item textures keyed by item id, filled by GetItemTexture and emptied by
    /// DropFromTextureCache and UnloadTexturesFromPreviousLevel.
    /// </summary>
    private Dictionary<string, Texture2D> loadedTexturesDic = new Dictionary<string, Texture2D>(15);
    /// <summary>
    /// Item ids that the next UnloadTexturesFromPreviousLevel call removes from loadedTexturesDic.
    /// </summary>
    private List<string> loadedTextures = new List<string>(15);
    private List<Item> itemsPool;
    private List<UITexture> spritePool;
    private List<UISprite> glowPool;
    private float itemMaxOpacity;
    private bool introWasPlayed;
    public UISprite gridShadow;
    private float tileHightlightsMaxOpacity;
    /// <summary>
    /// Floor size in base units before the resolution multiplier; set by BuildSprites and applied
    /// to gridFloor in AnimateLevelTransition.
    /// </summary>
    private Vector2 nextGridDimensions;

    public WhatHasChangedScene() : base() {
    }

    protected override void InitUICustom() {
        // Both doors use this width: opening moves the left door to -doorWidth and the right to
        // +doorWidth, and closing returns both to zero.
        doorWidth = doorL.CalculateBounds().size.x;
        
        FillSpritePools();

        originalGridSize = new Vector2(560, 560);
        largelGridSize = new Vector2(574, 574);
    }

    public override void Initialize() {
        base.Initialize();
        itemMaxOpacity = 0.8f;
        //Get animation delays and duration using Star
        animsIntervalsInitScreenPresentation = Vars.i.GetFloat("WhatHasChanged_anims_intervals_init_screen_presentation");
        animsIntervalsInitScreenDisableSkip = Vars.i.GetFloat("WhatHasChanged_anims_intervals_init_screen_disable_skip");
        animsIntervalsFadeIn                        = Vars.i.GetFloat("WhatHasChanged_anims_intervals_fade_in");
        animsIntervalsCrossDelay                = Vars.i.GetFloat("WhatHasChanged_anims_intervals_cross_delay");
        animsIntervalsFadeOut                       = Vars.i.GetFloat("WhatHasChanged_anims_intervals_fade_out");
        animsIntervalsItemFadeInDuration    = Vars.i.GetFloat("WhatHasChanged_anims_item_fade_in_duration");
        
        animsSpecialLevelTransition = Vars.i.GetFloat("WhatHasChanged_anims_move_lvl_transition_total_duration");
        animsSpecialLvlTransSlidersMovement = Vars.i.GetFloat("WhatHasChanged_anims_move_lvl_transition_sliders_duration");
        // The slider move starts after this delay, so the delay and the move together fill the
        // whole transition; with a total of 1.5 s and sliders taking 1.0 s, the sliders wait 0.5
        // s.
        animsSpecialLvlTransGridMovement = animsSpecialLevelTransition - animsSpecialLvlTransSlidersMovement;

        animsOpenHatchDoorsDur = Vars.i.GetFloat("WhatHasChanged_anims_open_hatch_duration");
        animsCloseHatchDoorsDur = Vars.i.GetFloat("WhatHasChanged_anims_close_hatch_duration");
        
        //Get arrays using Star
        itemSizes = Vars.i.GetIntArray("WhatHasChanged_item_sizes_array");
        gridPaddings = Vars.i.GetFloatArray("WhatHasChanged_grid_padding_array");

        sliderOffset = Vars.i.GetInt("WhatHasChanged_slider_offset");
        tileHightlightsMaxOpacity  = Vars.i.GetFloat("WhatHasChanged_highlighted_tiles_opacity");
        sliderP = sliderL.transform.parent.gameObject.GetComponent<UIPanel>();
        slideDoorWidth = sliderR.CalculateBounds().size.y;
    }

    public override bool UpdateUI(LevelParams parameters) {
        WhatHasChangedLevelParams param = (WhatHasChangedLevelParams)parameters;
        GRID_COLS = param.gridColumns;
        GRID_ROWS = param.gridRows;
        itemsStart = param.itemsStart;
        itemsEnd = param.itemsEnd;
        simulationItemsEnd = itemsEnd;
        useTiles = param.useTiles;
        useSilhuettes = param.useSilhuettesNow;
        itemsPool = param.itemsPool;
        totalTiles = GRID_COLS * GRID_ROWS;
        // GRID_MAX is the larger dimension, so a 4x5 grid gives 5; it indexes gridPaddings and
        // itemSizes, which must have at least GRID_MAX + 1 entries.
        GRID_MAX = GRID_ROWS;
        if (GRID_COLS > GRID_ROWS) {
            GRID_MAX = GRID_COLS;
        }

        GRID_TILE_PAD = gridPaddings[GRID_MAX];
        // Both pools are rewound to index 0 here, before BuildSprites draws from them again.
        ResetGlowPool();
        ResetSpritePool();
        //Load grid shape and tiles for the current level
        BuildSprites();
        // Runs after BuildSprites, so textures cached while building this level are already in
        // loadedTexturesDic when it runs.
        UnloadTexturesFromPreviousLevel();
        // The doors snap shut so the new layout is built out of sight; BeginAnimations then
        // decides how and when they reopen.
        CloseHatchDoorsNoAnim();

        CallFunc(BeginAnimations, 0);
        TurnOnAllBulbs();
        introWasPlayed = false;
        isTouchEnabled = true;
        return true;
    }

    void TurnOnAllBulbs() {
        for (int i = 0; i < 3; i++) {
            TurnOnBulb(i);
        }
    }

    void TurnOffAllBulbs() {
        for (int i = 0; i < 3; i++) {
            TurnOffBulb(i);
        }
    }

    void TurnOnBulb(int index) {
        float bulbFade = Vars.i.GetFloat("WhatHasChanged_bulb_on_dur");
        // Cancelling first stops a pending turn-off sequence, whose final SetActive(false) would
        // otherwise hide the bulb after it has faded back in.
        Anims.Cancel(lightBlubsLOn[index]);
        lightBlubsLOn[index].gameObject.SetActive(true);
        Anims.Perform(new Anims.FadeTo(bulbFade, 1f), lightBlubsLOn[index]);

        Anims.Cancel(lightBlubsROn[index]);
        lightBlubsROn[index].gameObject.SetActive(true);
        Anims.Perform(new Anims.FadeTo(bulbFade, 1f), lightBlubsROn[index]);
    }

    void TurnOffBulb(int index) {
        float bulbFade = Vars.i.GetFloat("WhatHasChanged_bulb_off_dur");
        Anims.Cancel(lightBlubsLOn[index]);
        // The bulb is activated before fading so the fade-out is visible, and the sequence
        // deactivates it only once the alpha reaches zero.
        lightBlubsLOn[index].gameObject.SetActive(true);
        Anims.Perform(new Anims.Action[] {
            new Anims.FadeTo(bulbFade, 0f),
            new Anims.SetActive(lightBlubsLOn[index].gameObject, false)
        }, lightBlubsLOn[index]);

        Anims.Cancel(lightBlubsROn[index]);
        lightBlubsROn[index].gameObject.SetActive(true);
        Anims.Perform(new Anims.Action[] {
            new Anims.FadeTo(bulbFade, 0f),
            new Anims.SetActive(lightBlubsROn[index].gameObject, false)
        }, lightBlubsROn[index]);
    }

    void BeginAnimations() {
        // prevGridType is 0 before any level has finished a transition, so the first level takes
        // the closed-doors branch unless GRID_MAX is 0.
        if (prevGridType == GRID_MAX) {     //now is 4 but we were 4 previously
            if (GRID_ROWS != prevGridRows || GRID_COLS != prevGridCols) {   // was 4x4 and now 3x4
                thisLevelTransitionMode = kGridUpdate.changeWithOpen_doors;
            } else {
                thisLevelTransitionMode = kGridUpdate.noChanges;            // was 4x4 stays 4x4
            }
        } else {    // was 5x5 and now 4x4
            thisLevelTransitionMode = kGridUpdate.changeWithClosed_doors;   // dont open doors to show special transition, instead do it under cover of night
        }
        
        switch (thisLevelTransitionMode){
            case kGridUpdate.noChanges:
            case kGridUpdate.changeWithClosed_doors:
                AnimateLevelTransition();
                break;
            case kGridUpdate.changeWithOpen_doors:
                OpenHatchDoors();
                // In open-doors mode the slider and floor transition only starts once the doors
                // have finished opening.
                CallFunc(AnimateLevelTransition, animsOpenHatchDoorsDur);
                break;
        }
    }

    void AnimateLevelTransition(){
        SetNecessaryAnimsOverFalse();
        // Gap the sliders open to: the smaller dimension's tiles plus padding; with tileSize 100,
        // pad 10 and a 4x5 grid this is 110 * 4 + 10 = 450.
        float distanceOfMovement = (tileSize + GRID_TILE_PAD) * ((GRID_COLS < GRID_ROWS) ? GRID_COLS : GRID_ROWS) + GRID_TILE_PAD;

        int offset;
        //if the sliders must pivot because we are going to transform into a 5x5 from something else, then do the pivot
        if (GRID_ROWS != GRID_MAX) {
            sliderP.transform.eulerAngles = Vector3.forward*90;
            offset = 0;
        } else if (GRID_COLS != GRID_MAX) {
            sliderP.transform.eulerAngles = Vector3.zero;
            offset = 0;
        } else {
            offset = sliderOffset * 2 - 5;
        }

		float tiAnimCurveTimeScale = animsSpecialLevelTransition;
		float totalMoveDur = animsSpecialLvlTransSlidersMovement;
		float totalMoveDelay = animsSpecialLvlTransGridMovement;
		// Outside open-doors mode every duration and delay is zero, so sliders and floor snap into
		// place while the doors are still shut.
		if(thisLevelTransitionMode != kGridUpdate.changeWithOpen_doors){
			tiAnimCurveTimeScale = 0;
			totalMoveDur = 0;
			totalMoveDelay = 0;
		} else {
			SchedulePausableSound(SND_ID_WHAT_CHANGED_BOARD_EXPAND, false);
		}

        //Move the four small rectangles further appart
        float sliderWidth = sliderP.baseClipRegion.z;

        Vector3 from = Vector3.left * sliderWidth / 2;
        // Places each slider so the gap between them equals distanceOfMovement; with sliderWidth
        // 600, distance 450 and offset 0, from.x = -300 + 75 = -225 and to.x = 225.
        from.x += (sliderWidth - distanceOfMovement) / 2 + offset;

        Vector3 to = Vector3.right * sliderWidth / 2;
        to.x -= ((sliderWidth - distanceOfMovement) / 2 + offset);
        Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(totalMoveDur, from), Interpolation.type.SineIn), sliderL, totalMoveDelay);
        Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(totalMoveDur, to), Interpolation.type.SineIn), sliderR, totalMoveDelay);

        //The sliders cover the grid floor, which has only 2 sizes 5x5 and 4x4, we give the silders time to be muved, while the floor scales to the new size
        Vector2 realSize = nextGridDimensions * ResolutionHelper.GetSizeMultiplierFromXHDPI();
        if (thisLevelTransitionMode != kGridUpdate.changeWithOpen_doors) {
            gridFloor.SetDimensions((int)realSize.x, (int)realSize.y);
        } else if (prevGridRows > GRID_ROWS || prevGridCols > GRID_COLS) {  //the newGrid is smaller and we need to squeeze
            // A shrinking floor starts at 2.1 times the grid delay and runs for 45 % of the slider
            // time; with a 0.5 s delay it starts at 1.05 s.
            Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.SetDimensions(totalMoveDur * 0.45f, realSize), Interpolation.type.Linear), gridFloor, totalMoveDelay + totalMoveDelay * 1.1f);
        } else {    //here we had a small grid and we wana make it bigger so let animade the floor with a ease
            Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.SetDimensions(totalMoveDur * 0.7f, realSize), Interpolation.type.SineIn), gridFloor, totalMoveDelay);
        }

        prevGridType = GRID_MAX;
        prevGridRows = GRID_ROWS;
        prevGridCols = GRID_COLS;

		// In the two snap modes the doors open only now, after the instant layout, and the intro
		// waits for the door animation to finish.
		if(thisLevelTransitionMode != kGridUpdate.changeWithOpen_doors){
			OpenHatchDoors();
			tiAnimCurveTimeScale += animsOpenHatchDoorsDur;
		}
        
        CallFunc(PlaySimpleIntro, tiAnimCurveTimeScale);
        ScheduleNecessaryAnimsOverTrue(tiAnimCurveTimeScale);
    }

    void PlaySimpleIntro(){
        if (GAME_IS_OVER) {
            return;
        }
        int items = itemSpritesStart.Count;
        
        float introDuration = animsIntervalsItemFadeInDuration;
        SchedulePausableSound(SND_ID_WHAT_CHANGED_NEW_ITEMS, false);
        for (int i = 0; i < items; ++i) {
            UITexture fromView = itemSpritesStart[i];
            fromView.alpha = 0f;
            fromView.gameObject.SetActive(true);
            Anims.Perform(new Anims.FadeTo(animsIntervalsItemFadeInDuration, itemMaxOpacity), fromView);
        }
        // The starting items stay for the fade-in plus the presentation interval before
        // StartFadeOut runs, unless a tap calls SkipIntro earlier.
        CallFunc(StartFadeOut, introDuration + animsIntervalsInitScreenPresentation);
        CallFunc(EnableSkip, animsIntervalsItemFadeInDuration + animsIntervalsInitScreenDisableSkip); //Disable sinse we want the user to notice this moveents and enable it before

        // The bulb countdown is split into thirds of the same span; with 3 s total the interval is
        // 1 s and bulbs go off at 0.5, 1.5 and 2.5 s.
        ScheludeUpdateBulbs((introDuration+ animsIntervalsInitScreenPresentation) / 3);

        SetNecessaryAnimsOverFalse();
        ScheduleNecessaryAnimsOverTrue(introDuration+animsIntervalsInitScreenPresentation);
    }

    void StartFadeOut(){
        if (GAME_IS_OVER) {
            return;
        }
        // StartFadeOut can be reached both from the scheduled call and from SkipIntro; this flag
        // makes the second call return without starting another fade-out.
        if (introWasPlayed) {
            //Fade out animation is already playing
            return;
        }
        // Stopping by name only works because ScheludeUpdateBulbs starts the coroutine with its
        // string name.
        StopCoroutine("UpdateBulbs");
        TurnOffAllBulbs();
        waitingForNextPhaseSkip = false;
        CallFunc(CrossDelay, animsIntervalsFadeOut);
        for (int i = 0; i < itemSpritesStart.Count; ++i) {
            UITexture toView = itemSpritesStart[i];
            Anims.Perform(new Anims.FadeTo(animsCloseHatchDoorsDur, 0f), toView);
        }

        SetNecessaryAnimsOverFalse();
        ScheduleNecessaryAnimsOverTrue(animsIntervalsFadeOut);

        introWasPlayed = true;
    }

    void CrossDelay(){
        if (GAME_IS_OVER) {
            return;
        }
        for (int i = 0; i < itemSpritesStart.Count; ++i) {
            // Pending fade-outs are cancelled so they cannot change alpha on sprites that are
            // about to be hidden.
            Anims.Cancel(itemSpritesStart[i]);
            itemSpritesStart[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < itemSpritesEnd.Count; ++i) {
            UITexture toView = itemSpritesEnd[i];
            toView.gameObject.SetActive(true);
            // The ending items are activated at zero alpha here so StartFadeIn only has to fade
            // them in.
            toView.alpha = 0f;
        }
        CallFunc(StartFadeIn, animsIntervalsCrossDelay);

        SetNecessaryAnimsOverFalse();
        ScheduleNecessaryAnimsOverTrue(animsIntervalsCrossDelay / 3);
    }

    void ScheludeUpdateBulbs(float interval) {
        StartCoroutine("UpdateBulbs", interval);
    }

    IEnumerator UpdateBulbs(float interval) {

        int i = 0;
        // The first bulb goes off after half an interval and each later bulb one full interval
        // after the one before, for three bulbs in total.
        yield return new WaitForSeconds(interval / 2f);

        while (i <= 2) {
            TurnOffBulb(i++);
            yield return new WaitForSeconds(interval);
        }
    }

    void StartFadeIn(){
        if (GAME_IS_OVER) {
            return;
        }
        SoundManager.instance.PlaySoundOnce(SND_ID_WHAT_CHANGED_NEW_ITEMS);
        CallFunc(EnableControls, animsIntervalsFadeIn);
        for (int i = 0; i < itemSpritesEnd.Count; ++i) {
            Anims.Perform(new Anims.FadeTo(animsOpenHatchDoorsDur, 1f), itemSpritesEnd[i]);
        }
        SetNecessaryAnimsOverFalse();
        ScheduleNecessaryAnimsOverTrue(animsIntervalsFadeIn);
    }

    public override void SkipIntro() {
        Anims.Cancel(gameObject);
        waitingForNextPhaseSkip = false;
        // Skipping jumps straight to the fade-out phase; the introWasPlayed guard makes the
        // still-scheduled StartFadeOut call return without doing anything.
        StartFadeOut();
    }

    private void OpenHatchDoors() {
        OpenHatchDoors(animsOpenHatchDoorsDur);
    }

    private void OpenHatchDoorsNoAnim() {
        OpenHatchDoors(0);
    }

    private void CloseHatchDoors() {
        CloseHatchDoors(animsCloseHatchDoorsDur);
    }

    private void CloseHatchDoorsNoAnim() {
       CloseHatchDoors(0);
    }

    void OpenHatchDoors(float time) {
        // Cancelling the door parent drops any delayed hide that an earlier OpenHatchDoors call
        // scheduled on it.
        Anims.Cancel(doorL.transform.parent.gameObject);
        
        if (time > 0) {
            SetNecessaryAnimsOverFalse();
			SoundManager.instance.PlaySoundOnce(SND_ID_WHAT_CHANGED_GATES_OPEN);
            doorL.transform.parent.gameObject.SetActive(true);
            //I need to leave the doors on the screen till the hatch animation is over, so I'll stop them, and set on failse
            Anims.Perform(new Anims.Action[] { new Anims.ActionEase(new Anims.MoveTo(time, Vector2.right * -doorWidth), Interpolation.type.SineInOut) }, doorL);
			Anims.Perform(new Anims.Action[] { new Anims.ActionEase(new Anims.MoveTo(time, Vector2.right * doorWidth), Interpolation.type.SineInOut) }, doorR);
            
            Anims.PerformAfterDelay(new Anims.SetActive(doorL.transform.parent.gameObject, false), doorL.transform.parent.gameObject, time + Time.deltaTime*2); //The plus deltaTime is needed when the !GC slows the game down and puts time delta a higher value
            ScheduleNecessaryAnimsOverTrue(time);
        } else {    //Dont do any animation just move the doors out of the screen
            doorL.transform.parent.gameObject.SetActive(false);

            doorL.transform.localPosition = Vector2.right * -doorWidth;
            doorR.transform.localPosition = Vector2.right * doorWidth;            
        }
    }

    /// <summary>
    /// The door parent is made visible before its actions are cancelled, so a hide scheduled by
    /// OpenHatchDoors cannot leave the closed doors invisible.
    /// </summary>
    void CloseHatchDoors(float time) {
        doorL.transform.parent.gameObject.SetActive(true);
        Anims.Cancel(doorL.transform.parent.gameObject);
        
        if (time > 0) {
            SetNecessaryAnimsOverFalse();
			SoundManager.instance.PlaySoundOnce(SND_ID_WHAT_CHANGED_GATES_CLOSE);
			Anims.Perform(new Anims.Action[] { new Anims.ActionEase(new Anims.MoveTo(time, Vector3.zero), Interpolation.type.SineInOut)}, doorL);
			Anims.Perform(new Anims.Action[] { new Anims.ActionEase(new Anims.MoveTo(time, Vector3.zero), Interpolation.type.SineInOut)}, doorR);

            ScheduleNecessaryAnimsOverTrue(time);
        } else {    //Dont do any animation just move the doors to the screen
            doorL.transform.localPosition = Vector3.zero;
            doorR.transform.localPosition = Vector3.zero;
        }
    }

//When the user answer incorrectly
    protected override void ShowLevelLost(){
        //First we load the assets we need
        string spriteName = "tile" + GRID_MAX + "x" + GRID_MAX + "-wrong";
        ResetGlowPool();
        UISprite mark = GetFromGlowPool();
        // The mark covers the whole floor: the floor size is divided back into base units by the
        // resolution multiplier, and one padding is removed from each side.
        mark.SetDimensions((int)(gridFloor.width/ResolutionHelper.GetSizeMultiplierFromXHDPI())-(int)GRID_TILE_PAD*2, (int)(gridFloor.height / ResolutionHelper.GetSizeMultiplierFromXHDPI()) - (int)GRID_TILE_PAD * 2);
        mark.alpha = 0f;
        mark.spriteName = spriteName;
        mark.transform.localPosition = Vector3.zero;
        mark.gameObject.SetActive(true);
        Anims.Perform(new Anims.FadeTo(animsIntervalsFindItemFadeOut, tileHightlightsMaxOpacity), mark);
        foreach (UITexture item in itemSpritesEnd) {
            Anims.PerformAfterDelay(new Anims.FadeTo(animsIntervalsLostFadeOut-animsIntervalsFindItemFadeOut, 0), item, animsIntervalsFindItemFadeOut);
        }

        // The close starts so the doors finish 0.05 s before the lost fade-out ends; with 2.0 s
        // and a 0.8 s close it starts at 1.15 s.
        CallFunc(CloseHatchDoors, animsIntervalsLostFadeOut - animsCloseHatchDoorsDur - 0.05f);
        base.ShowLevelLost();
    }

    protected override void ShowLevelWon(){
        string spriteName = "tile" + GRID_MAX + "x" + GRID_MAX + "-right";
		ResetGlowPool();
		UISprite mark = GetFromGlowPool();
        mark.SetDimensions((int)(gridFloor.width / ResolutionHelper.GetSizeMultiplierFromXHDPI()) - (int)GRID_TILE_PAD * 2, (int)(gridFloor.height / ResolutionHelper.GetSizeMultiplierFromXHDPI()) - (int)GRID_TILE_PAD * 2);
        mark.alpha = 0f;
        mark.spriteName = spriteName;
        mark.transform.localPosition = Vector3.zero;
        mark.gameObject.SetActive(true);
		Anims.Perform(new Anims.FadeTo(animsIntervalsFindItemFadeOut, tileHightlightsMaxOpacity), mark);
		foreach (UITexture item in itemSpritesEnd) {
            Anims.PerformAfterDelay(new Anims.FadeTo(animsIntervalsLostFadeOut - animsIntervalsFindItemFadeOut, 0), item, animsIntervalsFindItemFadeOut); 
		}
        CallFunc(CloseHatchDoors, animsIntervalsWinFadeOut - animsCloseHatchDoorsDur - 0.05f);
		base.ShowLevelWon();
    }

    //builds the grid floor and sets the sprite ready for animaion with stars lib
    private bool BuildSprites(){
        float gridFloorSizeMultiplier = 1;
        // A 4-wide grid uses the shadow sprite instead of the floor, and each grid size gets its
        // own scale factor that is applied to the tile positions below.
        if (GRID_MAX == 4) {			
			gridShadow.gameObject.SetActive(true);
			gridFloor.gameObject.SetActive(false);
			gridFloorSizeMultiplier = 0.98f;
        } else {
            if (GRID_MAX == 5) {
                gridFloorSizeMultiplier = 1.015f;
            } else if (GRID_MAX == 6) {
                gridFloorSizeMultiplier = 1.017f;
            } else if (GRID_MAX == 7){
                gridFloorSizeMultiplier = 1.0f;
            }
            if (gridShadow.gameObject.activeSelf == true) {
                gridShadow.gameObject.SetActive(false);
            }
            if (gridShadow.gameObject.activeSelf == false){
                gridFloor.gameObject.SetActive(true);
            }
        }
        // Only a 5-wide grid uses originalGridSize; every other GRID_MAX uses largelGridSize.
        nextGridDimensions = new Vector2(
            GRID_MAX == 5 ? originalGridSize.x : largelGridSize.x, 
            (GRID_MAX == 5) ? originalGridSize.y : largelGridSize.y);
        
        if(GRID_MAX != GRID_COLS){
            // A non-square grid shrinks its shorter side in proportion; with GRID_MAX 5 and 4
            // columns, x becomes (int)(560 / 5 * 4) = 448.
            nextGridDimensions = new Vector2((int)(nextGridDimensions.x / GRID_MAX * GRID_COLS), nextGridDimensions.y);
        } else if(GRID_MAX != GRID_ROWS) {
            nextGridDimensions = new Vector2(nextGridDimensions.x, (int)(nextGridDimensions.y / GRID_MAX * GRID_ROWS));
        }

        gridFloor.spriteName = "grid" + GRID_MAX + "x" + GRID_MAX;

        float gridSize = GRID_COLS == GRID_MAX ? nextGridDimensions.x : nextGridDimensions.y;

        // Tiles are sized from the full-length side: with gridSize 560, GRID_MAX 5 and pad 10,
        // tileSize = (560 - 60) / 5 = 100.
        tileSize = (int)(((gridSize - (GRID_MAX + 1) * GRID_TILE_PAD) / GRID_MAX));
        gridTileSize = new Size2D(tileSize, tileSize);
        gridPositions = new Vector2[GRID_ROWS*GRID_COLS];

        for (int row = 0; row < (GRID_ROWS); row++) {
            for (int col = 0; col < (GRID_COLS); col++) {
                
                Vector3 localPos = Vector3.zero;

                // Centres the grid on the origin; with 5 columns, width 100 and pad 10, the total
                // is 560, column 0 is at -280 + 50 + 10 = -220 and column 4 is at 220.
                localPos.x = -(GRID_COLS * (GRID_TILE_PAD + gridTileSize.width) + GRID_TILE_PAD) / 2
                           + col * (gridTileSize.width + GRID_TILE_PAD)
                           + gridTileSize.width / 2
                           + GRID_TILE_PAD;

                localPos.y = -(GRID_ROWS * (GRID_TILE_PAD + gridTileSize.height) + GRID_TILE_PAD) / 2
                           + row * (gridTileSize.height + GRID_TILE_PAD)
                           + gridTileSize.height / 2
                           + GRID_TILE_PAD;

                gridPositions[row * GRID_COLS + col] = localPos * gridFloorSizeMultiplier;
            }
        }

        itemSpritesStart.Clear();
        itemSpritesEnd.Clear();
        
        int tileCount = 0;
        // Every item on the board is the same square size, looked up by GRID_MAX.
        int itemWidth = (itemSizes[GRID_MAX]);
        int itemHeight = (itemSizes[GRID_MAX]);

        Vector2 itemSize = new Vector2(itemWidth, itemHeight);

        for (int row = 0; row < GRID_ROWS; row++) {
            for (int col = 0; col < GRID_COLS; col++) {
                // Each pooled sprite is taken in tile order, so the pool of 30 must cover all
                // starting and ending items of one level, and an index past the end throws.
                int iS = itemsStart[row*GRID_COLS + col];
                int iE = itemsEnd[row*GRID_COLS + col];

                if ( iS != -1 ) {
                    Item ifS = itemsPool[iS];
                    UITexture fromView = GetFromSpritePool();
                        // Starting items load their texture straight from the item, while ending
                        // items go through the GetItemTexture cache.
                        Texture2D texture = ifS.GetSprite();
                        fromView.mainTexture = texture;
                    fromView.SetDimensions(itemWidth, itemHeight);
                    fromView.transform.localPosition = gridPositions[row * GRID_COLS + col];
                    itemSpritesStart.Add(fromView);
                    fromView.alpha = itemMaxOpacity;
                    // With silhouettes on, the starting items are tinted black and show only their
                    // outlines.
                    if (useSilhuettes) {
                        fromView.color = Color.black;
                    } else {
                        fromView.color = Color.white;
                    }
                    ++tileCount;
                }

                if (iE != -1) {
                    Item ifE = itemsPool[iE];
                    UITexture fromView = GetFromSpritePool();
                    fromView.mainTexture = GetItemTexture(ifE);
                    fromView.SetDimensions(itemWidth, itemHeight);
                    fromView.color = Color.white;
                    fromView.transform.localPosition = gridPositions[row * GRID_COLS + col];
                    itemSpritesEnd.Add(fromView);
                    fromView.alpha = 0f;
                }
            }
        }
        return true;
    }

    public bool IntroWasPlayed() {
        return introWasPlayed;
    }

    public float GetIntroDuration() {
        return animsIntervalsInitScreenPresentation;
    }

    public void SetItemsPool(List<Item> ip){
        itemsPool = ip;
    }

    public void OnTouchOff() {

        // intercept touch event during intro
        if (waitingForNextPhaseSkip && !GAME_IS_OVER) {
            SkipIntro();
            return;
        }
        if (!InteractionsAllowed || !isTouchEnabled) {
            return;
        }

        //we take the touch positions related to the root and correct the the fact that the ui is 1280x720 but we need the abs positons to do the distance between the tile calcs
        Vector2 touchPos = UICamera.lastWorldPosition / transform.root.localScale.x;
        if ( Input.touchCount != 0) {
            touchPos = Input.touches[0].position;
            // Screen pixels are mapped to centred UI coordinates; with Screen.width 1920, x 1440
            // and a UI width of 1280, x becomes (0.75 - 0.5) * 1280 = 320.
            touchPos.x = ((touchPos.x / Screen.width) - 0.5f) * ResolutionHelper.currentScreenWidth;
            touchPos.y = ((touchPos.y / Screen.height) - 0.5f) * ResolutionHelper.currentScreenHeight;
        }
        touchPos.y += 54;

        GameObject go = new GameObject(touchPos.ToString());
        go.transform.parent = spriteContainer.transform;

        go.transform.localPosition = touchPos;

        List<Vector2> indices = new List<Vector2>(5);
        float detectionPadding = Vars.i.GetFloat("WhatHasChanged_touch_threshold");
        // Each tile is hit by a square of half-size detectionDistance around its centre; with tile
        // 100, pad 10 and threshold 1 the half-size is 55, so neighbouring squares just meet. A
        // threshold above 1 makes them overlap, which is why several indices can be collected.
        float detectionDistance = (gridTileSize.width + GRID_TILE_PAD) / 2f * detectionPadding;
        for (int row = 0; row < GRID_ROWS; row++) {
            for (int col = 0; col < GRID_COLS; col++) {
                Vector2 tilePos = gridPositions[row * GRID_COLS + col];
                if (touchPos.x > tilePos.x - detectionDistance 
                    && touchPos.x < tilePos.x + detectionDistance 
                    && touchPos.y > tilePos.y - detectionDistance 
                    && touchPos.y < tilePos.y + detectionDistance) {
                    indices.Add(new Vector2(row, col));
                }
            }
        }

        // The event is sent even when no tile was hit, carrying an empty list.
        DispatchEvent(new VectorMultiTouch(indices));
    }

    public bool CanTouch() {
        return InteractionsAllowed && isTouchEnabled;
    }

    public void DisplayCorrectTouchAt(int row, int col) {
		SoundManager.instance.PlaySoundOnce(SND_ID_WHAT_CHANGED_TILE_TAP);
        string spriteName = "tile" + GRID_MAX + "x" + GRID_MAX + "-right";
        UISprite mark = GetFromGlowPool();
        // Unlike the level-end marks, a correct-touch mark covers one tile, and it is kept in
        // markSprites until ResetGlowPool clears that list.
        mark.SetDimensions(tileSize, tileSize);
        mark.transform.localPosition = gridPositions[row*GRID_COLS + col];
        markSprites.Add(mark);
        mark.spriteName = spriteName;
        mark.alpha = 0;
        mark.gameObject.SetActive(true);
        Anims.Perform(new Anims.FadeTo(animsIntervalsFindItemFadeOut, tileHightlightsMaxOpacity), mark);
    }

    public void ClearSprites(){
        if (GAME_IS_OVER) {
            Resources.UnloadUnusedAssets();
        }
    }

    void FillSpritePools() {
        markSprites = new List<UISprite>(30);
        itemSpritesStart = new List<UITexture>(30);
        itemSpritesEnd = new List<UITexture>(30);
        spritePool = new List<UITexture>(30);
        glowPool = new List<UISprite>(30);
        // Both pools get a fixed 30 children, and nothing refills them later; GetFromSpritePool
        // and GetFromGlowPool index past 30 throw.
        for (int i = 0; i < 30; ++i) {
            spritePool.Add(NGUITools.AddChild(spriteContainer.gameObject,
                spritePrefab.gameObject).GetComponent<UITexture>());
            glowPool.Add(NGUITools.AddChild(glowPrefab.transform.parent.gameObject,
                glowPrefab.gameObject).GetComponent<UISprite>());
        }
    }

    int indexSpritePool = 0;
    int indexGlowPool = 0;

    UITexture GetFromSpritePool() {
        return spritePool[indexSpritePool++];
    }

    UISprite GetFromGlowPool() {
        return glowPool[indexGlowPool++];
    }

    void ResetSpritePool() {
        foreach (UITexture sprite in spritePool) {
            // The textures are destroyed when a sprite is recycled and dropped from the cache, so
            // the next level reloads them and cannot reuse them.
            DropFromTextureCache(sprite.mainTexture);
            Destroy(sprite.mainTexture);
            Destroy(sprite.material);
            if (sprite.gameObject.activeSelf) {
                sprite.gameObject.SetActive(false);
            }            
        }
        indexSpritePool = 0;
    }

    private void DropFromTextureCache(Texture tex) {
        if (tex == null) {
            return;
        }
        // Keys are collected first because a Dictionary cannot be modified while it is being
        // enumerated.
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, Texture2D> pair in loadedTexturesDic) {
            if (pair.Value == tex) {
                keys.Add(pair.Key);
            }
        }
        foreach (string key in keys) {
            loadedTexturesDic.Remove(key);
        }
    }

    void ResetGlowPool() {
        foreach (UISprite sprite in glowPool) {
            if (sprite.gameObject.activeSelf) {
                sprite.gameObject.SetActive(false);
            }
        }
        markSprites.Clear();
        indexGlowPool = 0;
    }

    Texture2D GetItemTexture(Item it) {
        Texture2D tex;
        if (loadedTexturesDic.TryGetValue(it.itemId, out tex)) {
            // texture for this item is already loaded
            if (!InteractionsAllowed || !isTouchEnabled) {
                loadedTextures.Remove(it.itemId);
            }
        } else {
            // load item texture and save it in cache for next loaded levels
            tex = it.GetSprite();
            loadedTexturesDic.Add(it.itemId, tex);
            if (InteractionsAllowed && isTouchEnabled) {
                // only add texture to list of new loaded textures if it will be used
                loadedTextures.Add(it.itemId);
            }
        }

        return tex;
    }

    void UnloadTexturesFromPreviousLevel() {
        Texture2D tex;
        // remove textures loaded on the previous level from the cache
        foreach (string itemID in loadedTextures) {
            if (loadedTexturesDic.TryGetValue(itemID, out tex)) {
                loadedTexturesDic.Remove(itemID);
            }
        }
        loadedTextures.Clear();
        // set new loaded textures as previous textures for next unload call
        string[] textureKeys = new string[loadedTexturesDic.Count];
        loadedTexturesDic.Keys.CopyTo(textureKeys, 0);
        foreach (string key in textureKeys) {
            loadedTextures.Add(key);
        }
    }

    protected override void DoSimulateCorrectAnswer() {
        List<Vector2> changedTiles = new List<Vector2>();
        for (int i = 0; i < itemsStart.Length; i++) {
            if (itemsStart[i] != itemsEnd[i]) {
                int row = i/GRID_COLS;
                int col = i%GRID_COLS;
                changedTiles.Add(new Vector2(row,col));
                // Each changed tile is sent as its own event holding one index, and the list is
                // cleared after each dispatch so the next event starts empty.
                DispatchEvent(new VectorMultiTouch(changedTiles));
                changedTiles.Clear();
            }
        }
    }

    protected override void DoSimulatePartialCorrectAnswer() {
        List<Vector2> changedTiles = new List<Vector2>();
        for (int i = 0; i < itemsStart.Length; i++) {
            // Only the first tile that still differs is sent. Copying its start value into
            // simulationItemsEnd makes the next call find the following one, and once none differ
            // an empty list is sent.
            if (itemsStart[i] != simulationItemsEnd[i]) {
                int row = i/GRID_COLS;
                int col = i%GRID_COLS;
                changedTiles.Add(new Vector2(row,col));
                simulationItemsEnd[i] = itemsStart[i];
                break;
            }
        }
        DispatchEvent(new VectorMultiTouch(changedTiles));
    }

    protected override void DoSimulateWrongAnswer() {
        List<Vector2> changedTiles = new List<Vector2>();
        for (int i = 0; i < itemsStart.Length; i++) {
            // A wrong answer is simulated by sending every unchanged tile in one event.
            if (itemsStart[i] == itemsEnd[i]) {
                int row = i/GRID_COLS;
                int col = i%GRID_COLS;
                changedTiles.Add(new Vector2(row,col));
            }
        }
        DispatchEvent(new VectorMultiTouch(changedTiles));
    }

    public override bool AnswerIsGradual {
        get {
            return true;
        }
    }

    private void OnDestroy() {
        // The textures held by the pooled sprites are destroyed when the scene object goes away.
        ResetSpritePool();
    }
}
