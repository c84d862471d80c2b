/*
 * Runs a tap-the-matching-silhouette minigame in which rows of discs scroll across the screen and
 * the player touches each disc showing the target item. UpdateUI copies the level parameters, and
 * BuildLevel then fills a flat table of item indices, sets up pooled ScrollingItem discs, links
 * each row's discs into a ring through prevItem/nextItem, computes row heights and puts the first
 * discs on screen. Once ScheduleUpdateCustom enables it, Update moves every active disc, drops
 * discs that leave the screen, and calls SpawnNewTile to bring in the next disc of the ring.
 * LateUpdate turns touches on clickable discs into ScrollingSilhouettesMultiTouch events.
 * ShowCorrectTouchOnItem unlinks a found disc and ReplaceFoundItem splices a spare disc into its
 * ring. SetAllItems must run before the first level, because SetupItem reads the atlas that
 * CreateSpritesheet builds.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA.Model.Events;
using ZENLALIA;

public class ScrollingSilhouettesScene : GameScene {
    public UILabel fasterLabel;
    public UISprite button;
    public Transform[] tracks;
    private Transform activeTrack;
	public AudioClip SND_ID_SCROLLING_ROLLER_BIG;
	public AudioClip SND_ID_SCROLLING_MACHINE_LOOP_FASTER;
	public AudioClip SND_ID_SCROLLING_MACHINE_LOOP;
	public AudioClip SND_ID_SCROLLING_FASTER_BTN_D;
	public AudioClip SND_ID_SCROLLING_LEV_TRANS;
	public AudioClip SND_ID_SCROLLING_ROLLER_SMALL;
    public AudioClip SND_ID_FAST_TAP_STREAK;

    /// <summary>
    /// Sound-loop handles start at -1 before any loop has played. PlaySoundLoop returns a handle
    /// that is stored here, and StopSound takes the handle by ref.
    /// </summary>
    private int m_machineSoundIndex = -1;
    private int m_machineFasterSoundIndex = -1;
    
    /// <summary>
    /// One list per row holding the discs currently scrolling in that row, in spawn order. Update
    /// walks it, SpawnNewTile appends to it, and discs are removed from it when they leave the
    /// screen.
    /// </summary>
    private System.Collections.Generic.List<List<ScrollingItem>> activeItems;
    private List<ScrollingItem> itemsPool;
    private List<ScrollingItem> itemsFoundPool;
    private List<ScrollingItem> itemsExtraPool;
    /// <summary>
    /// Every disc ever created. GetFromPool hands out entries whose isUsed flag is false, and
    /// ResetPool clears all flags between levels.
    /// </summary>
    private List<ScrollingItem> itemsStoragePool;
    private Item targetItem;
    public GameObject discPrefab;
    public Transform movingObjContainer;
    public UISprite paperTextureTarget;
    private Vector3 paperTextureTargetPos;
    public UISprite paperTextureNumber;
    private Vector3 paperTextureNumberPos;
    /// <summary>
    /// Flat table of allItems indices addressed as row * maxItemTypesPerRow + col. Slots past
    /// tileRows * maxItemTypesPerRow hold the items for the replacement discs.
    /// </summary>
    private int[] availableItemsPerRow;
    public UITexture targetItemPortrait;
    /// <summary>
    /// Child clone of the target portrait that shows the new target while the original, which holds
    /// the previous target's texture, rolls away.
    /// </summary>
    private UITexture targetItemPortraitCopy;
    private Vector3 targetItemPortraitOffsetPosition;
    private Vector3 targetItemPortraitOriginalPosition;
    public UILabel targetsLabelBig;
    public UILabel targetsLabel;
    private int rollCount;
    private int rollCount2;
    /// <summary>
    /// Child clone of targetsLabel. Because it is parented to the label, moving the label carries
    /// the copy with it.
    /// </summary>
    private UILabel targetsLabelCopy;
    private Vector3 targetsLabelOriginalPos;

    /// <summary>
    /// Only kCGInputMethod_fillRowsAndAnimate has a case in PutItemsOnBoard; any other value places
    /// no discs.
    /// </summary>
    private enum introTypes {
        kCGInputMethod_onePerRow = 1,
        kCGInputMethod_fillEachRow = 2,
        kCGInputMethod_fillRowsAndAnimate = 3
    }

    //   ===   GAME CONTROL   ===

    private int targetsLeft;

    private float gameOverItemDecceleration;
    private float wrongClickScale;
    private float correctClickScale;
    private float animsIntervalsEndLevelWonTintBack;
    private float animsIntervalsGameOverDecceleration;

    //   ===   GAME SPECIFIC   ===

    private int targetsPlaced;
    private int replaceXtraItems;

    /// <summary>
    /// Resting y of each row's discs; rowsBottomYanchor holds the y offset target that found discs
    /// drift along.
    /// </summary>
    private float[] rowsYanchor;
    private float[] rowsBottomYanchor;

    private float maxSampleTileWidth;
    private float maxSampleTileHeight;

    private float maxMovingTileWidth;
    private float maxMovingTileHeight;

    private bool useFixedRotations;
    private bool useContinousRotations;

    private int maxItemTypesPerRow;
    private int tileRows;
    private int levelTargets;

    private float minimumSpeed;
    private float maximumSpeed;

    private List<Item> allItems;
    private TextureAtlaser txItems;
    private TextureAtlaser txDiscs;

    /// <summary>
    /// Direction flag per row index, read from Vars. It must have at least as many entries as the
    /// largest tileRows.
    /// </summary>
    private bool[] leftToRightRow;

    private float inBetweenItemDist;

    private float animIntervalsCustomEndLevel;
    private float animIntervalsCustomStartLevel;

    private float ffwBtn_threshold;

    private List<ScrollingItem> touchedThisFrame = new List<ScrollingItem>(5);

    private Range rowPivotOffsetRange;

    private float fastForwardMultiplier;

    private Vector3 contraptionCenter;

    private Range itemScaleRange;

    private int prevLevelRows;

    private bool allowInvert;

    /// <summary>
    /// Signed horizontal speed per row: positive for left-to-right rows and negative otherwise.
    /// Update reads the sign to pick the off-screen and spawn tests.
    /// </summary>
    private float[] rowSpeeds;

    private float maxRotationRange;

    private float maxRotatingPercent;

    private bool flipSomeScrollingItems;

    private bool willShowLevelTransition;

    private bool levelEnded;

    private bool updateCustomRuns;

    private int replaceableItems;

    private float diskWidth;

    private Vector3 lastValidTouchPos;

    private float deltaTime;

    /// <summary>
    /// Shared scratch list, reassigned by Update, GetLastActiveItemInRow and SpawnNewTile. Each of
    /// these sets it to activeItems[row] for the same row, so callers must pass the row they are
    /// iterating.
    /// </summary>
    private List<ScrollingItem> rowItems;



    public override void Initialize() {
        base.Initialize();
        // Tracks are indexed by row count minus 2, and BuildLevel swaps the active track when the
        // row count changes.
        activeTrack = tracks[0];
        
        gameOverItemDecceleration =
            Vars.i.GetFloat("ScrollingSilhouettes_game_over_item_decceleration_rate");

        wrongClickScale =
            Vars.i.GetFloat("ScrollingSilhouettes_wrong_click_scale");
        correctClickScale =
            Vars.i.GetFloat("ScrollingSilhouettes_correct_click_scale");

        animsIntervalsEndLevelWonTintBack =
            Vars.i.GetFloat("ScrollingSilhouettes_anims_intervals_end_level_won_tint_back");

        animsIntervalsGameOverDecceleration =
            Vars.i.GetFloat(
                "ScrollingSilhouettes_anims_intervals_game_over_decceleration_duration");

        Size2D sampleSize = Vars.i.GetSize("ScrollingSilhouettes_max_sample_tile_size");
        maxSampleTileWidth = sampleSize.width;
        maxSampleTileHeight = sampleSize.height;

        Size2D movingSize = Vars.i.GetSize("ScrollingSilhouettes_max_moving_tile_size");
        maxMovingTileWidth = movingSize.width;
        maxMovingTileHeight = movingSize.height;

        leftToRightRow = Vars.i.GetBoolArray("ScrollingSilhouettes_left_to_right_row");
        // Read as an int but stored as a float; it is the horizontal gap between neighbouring
        // discs used for spawning and for the intro layout.
        inBetweenItemDist = Vars.i.GetInt("ScrollingSilhouettes_item_x_dist");

        animIntervalsCustomEndLevel =
            Vars.i.GetFloat("ScrollingSilhouettes_anims_intervals_custom_anim_end_level");
        animIntervalsCustomStartLevel =
            Vars.i.GetFloat("ScrollingSilhouettes_anims_intervals_custom_anim_start_level");

        ffwBtn_threshold = Vars.i.GetFloat("ScrollingSilhouettes_ffw_btn_touch_threshold");

        rowPivotOffsetRange = Vars.i.GetRange("ScrollingSilhouettes_row_pivots_offset");

        fastForwardMultiplier = 1f;
        contraptionCenter = Vector3.zero;

        // The copy is a child of the label and sits travel pixels to its left, so
        // UpdateTargetsLabel can slide the pair to swap the old and new counts.
        targetsLabelCopy =
            NGUITools.AddChild(targetsLabel.gameObject, targetsLabel.gameObject).
                      GetComponent<UILabel>();
        targetsLabelOriginalPos = targetsLabel.transform.localPosition;
        targetsLabelCopy.transform.localPosition = targetsLabelOriginalPos +
              Vector3.left * Vars.i.GetInt("ScrollingSilhouettes_targetsleft_animation_travel");

        fasterLabel.text = TextManager.Translate("fasterMsg");

        targetItemPortraitCopy =
            NGUITools.AddChild(targetItemPortrait.transform.parent.gameObject,
                               targetItemPortrait.gameObject).
                      GetComponentInChildren<UITexture>();

        // The portrait is placed on the paper strip, and the copy is shifted back by (portrait x −
        // paper width) along x. AnimateBigRoller later moves both right by one paper width.
        targetItemPortraitOriginalPosition = paperTextureTarget.transform.localPosition;
        targetItemPortrait.transform.localPosition = targetItemPortraitOriginalPosition;
        targetItemPortraitOffsetPosition = Vector3.right *
                 (targetItemPortrait.transform.localPosition.x -
                  paperTextureTarget.CalculateBounds().size.x);
        targetItemPortraitCopy.transform.localPosition -= targetItemPortraitOffsetPosition;

        targetItemPortraitCopy.alpha = 0.90f;

        // Disc width from the prefab sprite bounds. It pads the off-screen and spawn thresholds in
        // Update and SpawnNewTile.
        diskWidth = discPrefab.GetComponent<UISprite>().CalculateBounds().size.x;
        
        // Pre-creates inactive discs so that levels mostly reuse pooled objects instead of
        // instantiating them.
        FillPool();
    }

    /// <summary>
    /// Does nothing until ScheduleUpdateCustom sets updateCustomRuns after the intro animation, and
    /// stops once time runs out or the game is over.
    /// </summary>
    void Update() {
        if (updateCustomRuns && IsTimeRunning && !GAME_IS_OVER) {
            // Frame time is capped at 0.5 s, so after a 0.8 s hitch discs move as if 0.5 s had
            // passed and do not jump far past the spawn and removal thresholds.
            if (Time.deltaTime > 0.50f) {
                deltaTime = 0.50f;
            } else {
                deltaTime = Time.deltaTime;
            }
            for (int i = 0; i < activeItems.Count; i++) {
                rowItems = activeItems[i];
                // The direction is read before the deceleration below runs. A multiplier keeps the
                // sign, so the direction does not flip while a row slows down.
                bool previouslyLeftToRight = (rowSpeeds[i] > 0);

                for (int j = 0; j < rowItems.Count; j++) {
                    ScrollingItem tileMover = rowItems[j];

                    //GAME OVER ANIMATION! and decelleration
                    if (levelEnded) {
                        // The row speed is multiplied once for every disc in the row during a
                        // frame. For example, with a rate of 0.9 and four discs, the speed is
                        // scaled by 0.9^4 ≈ 0.66 per frame.
                        rowSpeeds[i] *= gameOverItemDecceleration;
                        tileMover.velocity = rowSpeeds[i];
                        tileMover.rotationPerSec *= gameOverItemDecceleration;
                    }

                    // The fast-forward multiplier scales the step, so holding the button speeds up
                    // every row equally.
                    tileMover.MoveUpdate(deltaTime * fastForwardMultiplier);
                    if (tileMover.found) {
                        // Found discs also move vertically each second by the row's pivot offset
                        // (rowsBottomYanchor − rowsYanchor).
                        tileMover.transform.localPosition +=
                            deltaTime * (rowsBottomYanchor[i] - rowsYanchor[i]) * Vector3.up;
                    }

                    // Positions are centred on 0. With a 1024-wide screen and a 100-wide disc, a
                    // left-to-right disc is dropped once x > 562, and a right-to-left disc once x
                    // < −562.
                    if ((tileMover.inScreen && previouslyLeftToRight &&
                         tileMover.transform.localPosition.x >
                         ResolutionHelper.halfScreenWidth + diskWidth / 2) ||
                        (!previouslyLeftToRight &&
                         ResolutionHelper.halfScreenWidth + tileMover.transform.localPosition.x <
                         -diskWidth / 2)) {
                        rowItems.RemoveAt(j);

                        tileMover.gameObject.SetActive(false);
                        tileMover.inScreen = false;
                        // A target disc that scrolls off unfound is flagged missedOnce.
                        if (tileMover.item == targetItem) {
                            tileMover.missedOnce = true;
                            rowItems.Remove(tileMover);
                        }
                    }


                    // Only the row's last unfound on-screen disc triggers a spawn. With a 1024
                    // screen, a 150 gap and a 100 disc, a left-to-right row spawns once that disc
                    // reaches x ≥ −412, and a right-to-left row once it reaches x ≤ 412.
                    if (tileMover.inScreen && tileMover == GetLastActiveItemInRow(i)) {
                        //last tile of row
                        if (((previouslyLeftToRight &&
                              ResolutionHelper.halfScreenWidth + tileMover.transform.localPosition.x >=
                              inBetweenItemDist - diskWidth / 2) ||
                            (!previouslyLeftToRight &&
                              tileMover.transform.localPosition.x <=
                              ResolutionHelper.halfScreenWidth - inBetweenItemDist + diskWidth / 2))) {
                            SpawnNewTile(i);
                        }
                    }
                }
            }
        }
    }

    public override void ShowTimeIsUp() {

        // Both machine loops are stopped before the base class handles the timeout. levelEnded
        // then makes Update decelerate the rows while the deceleration interval runs.
        soundManager.StopSound(ref m_machineSoundIndex);
        soundManager.StopSound(ref m_machineFasterSoundIndex);
        base.ShowTimeIsUp();
        levelEnded = true;

        SetNecessaryAnimsOverFalse();
        ScheduleNecessaryAnimsOverTrue(animsIntervalsGameOverDecceleration);
    }

    /// <summary>
    /// Each call rebuilds the disc atlas from the new item list, and BuildLevel and SetupItem
    /// depend on it.
    /// </summary>
    public void SetAllItems(List<Item> allItems) {
        this.allItems = allItems;
        CreateSpritesheet();
    }

    /// <summary>
    /// Drops the disc container by twice the configured pixels, then eases it back up by the same
    /// amount with an elastic curve, so its net position is unchanged.
    /// </summary>
    private void Shake() {
        float height = Vars.i.GetFloat("ScrollingSilhouettes_anims_wrong_vibration_px") * 2;
        float duration = Vars.i.GetFloat("ScrollingSilhouettes_anims_wrong_vibration_dur") * 2;

        Vector3 prePos = movingObjContainer.transform.localPosition;
        prePos.y -= height;
        movingObjContainer.transform.localPosition = prePos;

        Anims.Perform(new Anims.ActionEase
            (new Anims.MoveBy(duration, Vector3.up * height), Interpolation.type.ElasticOut),
            movingObjContainer);
    }

    public void SetItemScaleRange(Range range) {
        this.itemScaleRange = range;
    }

    /// <summary>
    /// Merges every item image into one atlas under the resolution-specific Disc folder, deleting
    /// any previous atlas first. It always returns true.
    /// </summary>
    public bool CreateSpritesheet() {
        string[] all_files = new string[allItems.Count];
        for (int i = 0; i < allItems.Count; i++) {
            all_files[i] = allItems[i].GetImgPath();
        }

        if (txDiscs != null) {
            txDiscs.Delete();
        }

        this.txDiscs =
            TextureAtlaser.MergeAndCreateAtlas(ResolutionHelper.GetTextureResolutionFolder() +
                "/MiniGames/ScrollingSilhouettes/Disc",
                                               all_files);
        return true;
    }

    private void FillPool() {
        // Pool size is the largest possible board plus the largest target count, plus one. For
        // example, 4 rows × 8 discs + 5 targets gives 37, so the pool holds 38 discs.
        int poolsize = Mathf.CeilToInt(
            Vars.i.GetRange("ScrollingSilhouettes_item_rows_range").max *
            Vars.i.GetRange("ScrollingSilhouettes_items_per_row_range").max +
            Vars.i.GetRange("ScrollingSilhouettes_target_items").max) + 1;
        //Added 1 for perseverance's sake
        itemsStoragePool = new List<ScrollingItem>(poolsize);

        for (int i = 0; i < poolsize; i++) {
            AddNewItemToPool(false);
        }
    }

    private ScrollingItem AddNewItemToPool(bool isUsed) {
        ScrollingItem itemMover =
            NGUITools.AddChild(movingObjContainer.gameObject,
                               discPrefab.gameObject).
                      GetComponent<ScrollingItem>();
        itemMover.gameObject.SetActive(false);
        itemMover.isUsed = isUsed;

        itemsStoragePool.Add(itemMover);

        return itemMover;
    }

    /// <summary>
    /// Linear scan for the first unused disc. When every disc is in use, a new one is created
    /// already marked used, so the pool grows instead of failing.
    /// </summary>
    private ScrollingItem GetFromPool() {
        foreach (ScrollingItem item in itemsStoragePool) {
            if (!item.isUsed) {
                item.isUsed = true;
                return item;
            }
        }

        return AddNewItemToPool(true);
    }

    /// <summary>
    /// Marks every pooled disc free and hides it. It always returns null, and BuildLevel ignores
    /// the return value.
    /// </summary>
    private ScrollingItem ResetPool() {
        foreach (ScrollingItem item in itemsStoragePool) {
            item.isUsed = false;
            item.gameObject.SetActive(false);
        }

        return null;
    }

    /// <summary>
    /// Expects UpdateUI to have set the level fields and SetAllItems to have built the atlas. It
    /// picks the board contents, links the rows and starts the intro animations.
    /// </summary>
    private void BuildLevel() {
        ResetPool();

        rowSpeeds = new float[tileRows];

        Texture2D targetItemTexture = targetItem.GetSprite();

        // The portrait receives the copy's current texture, which is the previous target's. The
        // copy then takes the new target, so the old picture rolls out while the new one rolls in.
        targetItemPortrait.mainTexture =
            targetItemPortraitCopy.mainTexture;
        targetItemPortrait.transform.rotation =
            targetItemPortraitCopy.transform.rotation;
        targetItemPortrait.transform.localScale =
            targetItemPortraitCopy.transform.localScale;

        targetItemPortraitCopy.mainTexture = targetItemTexture;
        targetItemPortraitCopy.transform.rotation =
            Quaternion.identity;
        targetItemPortraitCopy.transform.localScale = Vector3.one;
        GetScaledSpriteForItem(targetItem, targetItemPortraitCopy.transform,
                               new Vector2(maxSampleTileWidth, maxSampleTileHeight));

        if (allowInvert) {
            targetItemPortraitCopy.transform.localScale *= -1;
        }

        targetItemPortraitCopy.transform.localPosition =
            targetItemPortraitOriginalPosition + targetItemPortraitOffsetPosition;

        targetItemPortrait.transform.localPosition = targetItemPortraitOriginalPosition;

        replaceXtraItems = levelTargets;

        //REBUILD THE BOARD!
        targetsPlaced = 0;
        activeItems = new System.Collections.Generic.List<System.Collections.Generic.List<ScrollingItem>>();

        int targetItemIndex = allItems.IndexOf(targetItem);
        Item currentItem;

        // Board slots plus one spare per target plus one. For example, 3 rows × 6 + 4 targets + 1
        // = 23 entries.
        int neededItemTypes = tileRows * maxItemTypesPerRow + replaceXtraItems + 1;

        float duplicateRatio = Vars.i.GetFloat("ScrollingSilhouettes_duplicate_item_ratio");

        // Slots filled by fresh random picks. For example, a ratio of 0.3 gives round(0.7 × 23) =
        // 16 picks, capped at allItems.Count − 1; the remaining slots copy earlier ones.
        int unique_items_per_type =
            Mathf.RoundToInt((1 - duplicateRatio) * neededItemTypes);

        int max_unique_items_per_type = allItems.Count - 1;
        if (unique_items_per_type > max_unique_items_per_type) {
            unique_items_per_type = max_unique_items_per_type;
        }

        int unique_type_cnt = 0;

        availableItemsPerRow = new int[neededItemTypes];
        bool itemSelected;
        int selectedItem = 0;
        for (int i = 0; i < neededItemTypes; i++) {
            if (unique_type_cnt < unique_items_per_type) {
                itemSelected = false;

                // Retries until the pick is neither the target nor similar in shape to it. The
                // same item can be picked more than once, so the count tracks slots rather than
                // distinct items.
                while (!itemSelected) {
                    selectedItem = Random.Range(0, allItems.Count);
                    currentItem = allItems[selectedItem];
                    if (currentItem != targetItem &&
                        !currentItem.HasSimilarShapeWith(targetItem)) {
                        itemSelected = true;
                    }
                }

                unique_type_cnt++;

                availableItemsPerRow[i] = selectedItem;
            } else {
                // Random.Range with int arguments excludes the maximum, so this copies one of the
                // slots already filled, 0 to i − 1.
                int cheat_randomizer = Random.Range(0, i);
                availableItemsPerRow[i] = availableItemsPerRow[cheat_randomizer];
            }
        }
        // After the shuffle the table still holds no target index, because neither fresh picks nor
        // copies can be the target. Targets are written in only below, so the spare slots never
        // contain one.
        AppCommon.ShuffleIntArray(availableItemsPerRow);

        for (int i = 0; i < tileRows; i++) {
            activeItems.Add(new System.Collections.Generic.List<ScrollingItem>());

            // The int overload gives whole-number speeds from min up to max − 1; for example, min
            // 100 and max 150 give 100 to 149. The speed is negated for right-to-left rows.
            rowSpeeds[i] = minimumSpeed + Random.Range(0,
                                                       (int) (maximumSpeed - minimumSpeed));
            bool ltr = leftToRightRow[i];
            if (!ltr) {
                rowSpeeds[i] *= -1;
            }

            // Every row gets at least one target in a random column, so targetsPlaced can already
            // exceed levelTargets when there are more rows than targets.
            int col = Random.Range(0, maxItemTypesPerRow);
            availableItemsPerRow[i * maxItemTypesPerRow + col] = allItems.IndexOf(targetItem);
            targetsPlaced++;
        }

        // Adds targets only in cells that do not already hold one. The loop ends only when
        // levelTargets cells hold the target, so levelTargets cannot exceed tileRows ×
        // maxItemTypesPerRow.
        while (targetsPlaced < levelTargets) {
            int row = Random.Range(0, tileRows);
            int col = Random.Range(0, maxItemTypesPerRow);
            if (availableItemsPerRow[row * maxItemTypesPerRow + col] != targetItemIndex) {
                availableItemsPerRow[row * maxItemTypesPerRow + col] = targetItemIndex;
                targetsPlaced++;
            }
        }

        itemsPool = new List<ScrollingItem>();
        itemsExtraPool = new List<ScrollingItem>();
        itemsFoundPool = new List<ScrollingItem>();

        //contraption creates items or gets them from pool
        for (int i = itemsPool.Count; i < neededItemTypes; i++) {
            ScrollingItem tileMover = GetFromPool();
            tileMover.scale = this.itemScaleRange.RandomValueFloat();
            itemsPool.Add(tileMover);

            tileMover.uniqueIndex = i;
        }

        // Links each row into a ring: each disc points to its left neighbour, and the last column
        // closes the loop back to column 0. SpawnNewTile relies on this ring to find the next
        // disc.
        for (int i = 0; i < tileRows; i++) {
            for (int j = 0; j < maxItemTypesPerRow; j++) {
                ScrollingItem tileMover = itemsPool[i * maxItemTypesPerRow + j];

                SetupItem(tileMover, i, j);

                if (j > 0) {
                    tileMover.prevItem = itemsPool[i * maxItemTypesPerRow + j - 1];
                    tileMover.prevItem.nextItem = tileMover;
                }

                if (j == maxItemTypesPerRow - 1) {
                    tileMover.nextItem = itemsPool[i * maxItemTypesPerRow];
                    tileMover.nextItem.prevItem = tileMover;
                }
            }
        }

        //  Items in pool to replace the found ones

        for (int i = itemsExtraPool.Count; i < replaceXtraItems; i++) {
            ScrollingItem tileMover = GetFromPool();
            tileMover.scale = this.itemScaleRange.RandomValueFloat();
            itemsExtraPool.Add(tileMover);

            // Offset by 50 so the spares' uniqueIndex values differ from the board discs' values
            // while the board has fewer than 50 discs.
            tileMover.uniqueIndex = i + 50;
        }

        //contraption creates items or gets them from pool
        for (int i = 0; i < replaceXtraItems; i++) {
            ScrollingItem tileMover = itemsExtraPool[i];
            tileMover.scale = this.itemScaleRange.RandomValueFloat();

            // Passing tileRows as the row makes SetupItem read the spare slots after the board in
            // the table.
            SetupItem(tileMover, tileRows, i);
        }

        replaceableItems = replaceXtraItems;
        //end of pool creation

        //*** put items in rows ***
        rowsYanchor = new float[tileRows];
        rowsBottomYanchor = new float[tileRows];

        int track_height = Vars.i.GetInt("ScrollingSilhouettes_track_height");
        int track_margin = Vars.i.GetInt("ScrollingSilhouettes_track_margin");
        // Rows are centred on contraptionCenter. For example, a height of 100, a margin of 20 and
        // 3 rows give 340 in total, a base of −170, and rows at −120, 0 and 120.
        int all_tracks_height = tileRows * track_height + (tileRows - 1) * track_margin;
        int contraption_yanchor = (int) contraptionCenter.y - all_tracks_height / 2;

        for (int i = 0; i < tileRows; i++) {
            rowsYanchor[i] = contraption_yanchor + track_height / 2 + i * (track_height + track_margin);

            float centerYanchorDist = Mathf.Abs(rowsYanchor[i] - contraptionCenter.y);
            float maxDist = all_tracks_height / 2f;
            // The pivot offset is interpolated from the row's distance to the centre, and its sign
            // is flipped for rows above the centre.
            float offset = rowPivotOffsetRange.InterpolateRange(maxDist, centerYanchorDist);

            if (rowsYanchor[i] > contraptionCenter.y) {
                offset *= -1;
            }

            rowsBottomYanchor[i] = rowsYanchor[i] + offset;
        }

        // Hides the old track and shows the one indexed by row count minus 2 when the row count
        // changes.
        if (activeTrack != GetTrackByID(tileRows)) {
            activeTrack.gameObject.SetActive(false);
            tracks[GetTrackArrayIndexByTrackID(tileRows)].gameObject.SetActive(true);
            activeTrack = GetTrackByID(tileRows);
        }

        PutItemsOnBoard(introTypes.kCGInputMethod_fillRowsAndAnimate);

        AnimateBigRoller();

        // The counter starts from the number of targets actually placed, which is never below
        // levelTargets.
        this.targetsLeft = this.targetsPlaced;

        ScheduleNecessaryAnimsOverTrue(animIntervalsCustomStartLevel);
    }

    /// <summary>
    /// Returns the newest unfound disc of the row. For an empty row it returns the ring's last
    /// column, so the next spawn is column 0; for example, with row 1 and 6 per row it returns
    /// itemsPool[11], whose next disc is itemsPool[6].
    /// </summary>
    private ScrollingItem GetLastActiveItemInRow(int row) {
        rowItems = activeItems[row];

        ScrollingItem lastActiveItem = null;

        if (rowItems.Count == 0) {
            lastActiveItem = itemsPool[(row + 1) * maxItemTypesPerRow - 1];
        } else {
            int j = rowItems.Count - 1;

            // Found discs are skipped by walking backward. If every disc in the row is found, the
            // last disc in the row list is used.
            while (true) {
                lastActiveItem = rowItems[j];

                if (!lastActiveItem.found) {
                    break;
                }

                --j;
                if (j < 0) {
                    lastActiveItem = rowItems[rowItems.Count - 1];
                    break;
                }
            }
        }

        return lastActiveItem;
    }
    
    /// <summary>
    /// Activates the disc after the row's last active one in the ring. If that disc is already on
    /// screen, the whole ring is visible and nothing spawns.
    /// </summary>
    private void SpawnNewTile(int row) {
        rowItems = activeItems[row];

        ScrollingItem lastActiveItem = GetLastActiveItemInRow(row);

        ScrollingItem newItem = lastActiveItem.nextItem;

        // Scale and alpha are reset before the on-screen check, so they are reset even when the
        // method returns early.
        newItem.ResetScaleAndAlpha();

        if (newItem.inScreen) {
            return;
        }

        bool previouslyLeftToRight = rowSpeeds[row] > 0;

        newItem.gameObject.SetActive(true);
        newItem.inScreen = true;

        // Mirrors half of the spawned discs by negating their scale.
        if (flipSomeScrollingItems) {
            int flip = Random.Range(0, 100);
            if (flip < 50) {
                newItem.transform.localScale *= -1;
            }
        }

        if (useFixedRotations) {
            // The int overload gives a whole-degree angle from 0 to 359.
            float randomRotation = Random.Range(0, 360);
            newItem.transform.eulerAngles = Vector3.forward * -randomRotation;
        }

        newItem.velocity = rowSpeeds[row];

        // The disc starts at x 0 on the row's height. Its prevItem is the row's last active disc,
        // which KeepStrictDistFromPrev receives through the ring.
        newItem.transform.localPosition = new Vector3(0, rowsYanchor[row]);

        rowItems.Add(newItem);

        Vector3 localPos = lastActiveItem.transform.localPosition;
        localPos.y = rowsYanchor[row];
        if (lastActiveItem == null || lastActiveItem.row != newItem.row ||
            localPos.y != rowsYanchor[row]) {
            if (previouslyLeftToRight) {
                localPos = new Vector3(ResolutionHelper.screenWidth + diskWidth / 2f, rowsYanchor[row]);
            } else {
                localPos = new Vector3(- diskWidth / 2f, rowsYanchor[row]);
            }
        }

        if (previouslyLeftToRight) {
            localPos.x -= inBetweenItemDist;
        } else {
            localPos.x += inBetweenItemDist;
        }

        newItem.KeepStrictDistFromPrev();
    }

    private void PutItemsOnBoard(introTypes inputOption) {
        switch (inputOption) {
            case introTypes.kCGInputMethod_fillRowsAndAnimate:
                // Each SpawnNewTile call here takes the next ring disc, so the j-th spawn is
                // column j, matching the itemsPool lookup below.
                for (int i = 0; i < tileRows; i++) {
                    // Each row is pre-filled with enough discs to span the screen plus one, for
                    // example floor(1024 / 150) + 1 = 7, but never more than the row's items.
                    // Each disc is placed one screen width plus
                    // one gap away and then slides into place.
                    for (int j = 0;
                         j < Mathf.FloorToInt(ResolutionHelper.screenWidth / inBetweenItemDist) + 1 &&
                         j < maxItemTypesPerRow;
                         j++) {
                        SpawnNewTile(i);
                        ScrollingItem tileMover = itemsPool[i * maxItemTypesPerRow + j];

                        Vector3 placedPos = tileMover.transform.localPosition;
            
                        bool ltr = leftToRightRow[i];
                        if (ltr) {
                            // Column 0 sits at the entry edge and later columns step inward. For
                            // example, with a 1024 screen and a 150 gap, j = 2 rests at x 212 in a
                            // left-to-right row.
                            placedPos.x = ResolutionHelper.halfScreenWidth - j * inBetweenItemDist;
                        } else {
                            placedPos.x = - ResolutionHelper.halfScreenWidth + j * inBetweenItemDist;
                        }

                        Vector3 pos = placedPos;
                        if (ltr) {
                            // Starts each disc one screen plus one gap behind its resting place.
                            // In the example, 212 − 1174 = −962, and MoveBy then slides it forward
                            // by the difference.
                            pos.x -= (ResolutionHelper.screenWidth + inBetweenItemDist);
                        } else {
                            pos.x += (ResolutionHelper.screenWidth + inBetweenItemDist);
                        }
                        tileMover.transform.localPosition = pos;

                        tileMover.gameObject.SetActive(true);

                        if (willShowLevelTransition) {
                            // During a level transition the slide waits for the track transition
                            // to finish first.
                            Anims.Perform(new Anims.Action[] {
                                new Anims.Delay(
                                    Vars.i.GetFloat(
                                        "ScrollingSilhouettes_level_transit_anim_dur")),
                                new Anims.SetActive(),
                                new Anims.ActionEase(
                                    new Anims.MoveBy(animIntervalsCustomStartLevel,
                                    placedPos - pos), Interpolation.type.SineIn)
                            }, tileMover);
                        } else {
                            Anims.Perform(new Anims.Action[] {
                                new Anims.ActionEase(
                                    new Anims.MoveBy(animIntervalsCustomStartLevel,
                                    placedPos - pos), Interpolation.type.SineIn)
                            }, tileMover);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Blocks the necessary-animations flag, slides the paper strip and both portraits right by one
    /// paper width, and destroys the old portrait texture when the slide ends.
    /// </summary>
    private void AnimateBigRoller() {
        SetNecessaryAnimsOverFalse();

        paperTextureTarget.transform.localPosition = targetItemPortraitOriginalPosition;
        targetItemPortrait.transform.localPosition = targetItemPortraitOriginalPosition;

        Anims.Perform(new Anims.ActionEase(
            new Anims.MoveBy(animIntervalsCustomStartLevel,
            Vector3.right * paperTextureTarget.CalculateBounds().size.x),
            Interpolation.type.SineInOut), paperTextureTarget);
        Anims.Perform(new Anims.ActionEase(
            new Anims.MoveBy(animIntervalsCustomStartLevel,
            Vector3.right * paperTextureTarget.CalculateBounds().size.x),
            Interpolation.type.SineInOut), targetItemPortrait);
        Anims.Perform(new Anims.ActionEase(
            new Anims.MoveBy(animIntervalsCustomStartLevel,
            Vector3.right * paperTextureTarget.CalculateBounds().size.x),
            Interpolation.type.SineInOut), targetItemPortraitCopy);

        CallFunc(ClearTargetItemPortrait, animIntervalsCustomStartLevel);

        SchedulePausableSound(SND_ID_SCROLLING_ROLLER_BIG, false);
    }

    private void ClearTargetItemPortrait() {
        GameObject.Destroy(targetItemPortrait.mainTexture);
        targetItemPortrait.mainTexture = null;
    }

    /// <summary>
    /// Assigns the disc its item and atlas, hides it, and gives it a row speed. Spare discs, whose
    /// row equals tileRows, use the last row's speed, because rowSpeeds has only tileRows entries.
    /// </summary>
    private void SetupItem(ScrollingItem mover, int row, int col) {
        float drawRotatingPercent = 0;
        if (useContinousRotations) {
            drawRotatingPercent = maxRotatingPercent;
        }

        int availableItem = availableItemsPerRow[row * maxItemTypesPerRow + col];
        Item item = allItems[availableItem];
        mover.ResetWithItem(item, row, col,
            txDiscs.GetAtlasForTextureId(item.itemId));
        mover.gameObject.SetActive(false);

        //random rotated or not for continous
        if (Random.Range(0, 100) < drawRotatingPercent) {
            int rotationSpeed = Random.Range(0, 200);
            rotationSpeed -= 100;
            rotationSpeed = Mathf.RoundToInt(rotationSpeed * maxRotationRange);
            float finalValue = rotationSpeed / 100f;

            mover.rotationPerSec = finalValue;
        } else {
            mover.rotationPerSec = 0;
        }

        if (row >= tileRows) {
            row--;
        }

        mover.velocity = rowSpeeds[row];
    }

    //   ===   VIRTUAL BASE METHODS   ===

    public override bool UpdateUI(LevelParams parameters) {
        rollCount++;

        // The previous row count is kept so that a change in row count can trigger the track
        // transition.
        this.prevLevelRows = tileRows;

        ScrollingSilhouettesLevelParams levelParams =
            (ScrollingSilhouettesLevelParams) parameters;

        targetItem = levelParams.targetItem;
        tileRows = levelParams.tileRows;
        useFixedRotations = levelParams.useFixedRotations;
        useContinousRotations = levelParams.useContinousRotations;
        maxItemTypesPerRow = levelParams.maxItemTypesPerRow;
        maximumSpeed = levelParams.maximumSpeed;
        minimumSpeed = levelParams.minimumSpeed;
        levelTargets = levelParams.levelTargets;
        allowInvert = levelParams.allowInvert;
        maxRotationRange = levelParams.rotationSpeed;
        maxRotatingPercent = levelParams.rotatedItemsPecentage;
        flipSomeScrollingItems = levelParams.flipScrollingItems;
        itemScaleRange = levelParams.itemScaleRange;

        // The transition is shown only when the row count changes, the previous count is nonzero
        // and an earlier level has been played.
        this.willShowLevelTransition =
            this.prevLevelRows != tileRows &&
            this.prevLevelRows != 0 &&
            firstLevelplayed;

        float extraTime = 0f;

        if (willShowLevelTransition) {
            extraTime = Vars.i.GetFloat("ScrollingSilhouettes_level_transit_anim_dur");
        }

        // BuildLevel needs the fields set above. levelEnded is cleared after the build, and Update
        // stays idle until ScheduleUpdateCustom runs at the end of the intro plus any transition
        // time.
        BuildLevel();
        levelEnded = false;

        lastValidTouchPos = Vector3.zero;
        this.updateCustomRuns = false;

        CallFunc(ScheduleUpdateCustom, animIntervalsCustomStartLevel + extraTime);

        snapshotIndex = tileRows;
        fastForwardMultiplier = 1;

        CallFunc(UpdateTargetsLabel, extraTime);

        ShowLevelTransitionAnim();

        return true;
    }

    /// <summary>
    /// The copy shows the new count and the label shows the previous count, targetsLeft + 1. Either
    /// one is blank at 0 remaining or at the start of the level.
    /// </summary>
    private void UpdateTargetsLabel() {
        
        SetNecessaryAnimsOverFalse();
        targetsLabelCopy.text = targetsLeft == 0 ? " " : targetsLeft.ToString();

        targetsLabel.text = targetsLeft == levelTargets ? " " : (targetsLeft + 1).ToString();


        // Cancels running slides and puts the label back at its original position, so rapid finds
        // restart the swap from a known place.
        Anims.Cancel(targetsLabel);
        Anims.Cancel(targetsLabelCopy);
        Anims.Cancel(paperTextureNumber);

        // restore the original position
        targetsLabel.transform.localPosition = targetsLabelOriginalPos;

        float animDuration = Vars.i.GetFloat("ScrollingSilhouettes_targetsleft_animation_dur");
        Anims.Perform(new Anims.Action[] {
            new Anims.ActionEase(
                new Anims.MoveBy(animDuration, -targetsLabelCopy.transform.localPosition),
                Interpolation.type.SineInOut)
        },
                      targetsLabel);

        ScheduleNecessaryAnimsOverTrue(animDuration);

        UpdateBigTargetsLabel();

        soundManager.PlaySoundOnce(SND_ID_SCROLLING_ROLLER_SMALL);
    }


    /// <summary>
    /// Hides the old track after the transition, keeping it below the new one (panel depth 1
    /// against 2) until then. The new track starts one screen width to the right and slides left.
    /// </summary>
    private void ShowLevelTransitionAnim() {
        if (!willShowLevelTransition) { return; }

        float duration = Vars.i.GetFloat("ScrollingSilhouettes_level_transit_anim_dur");

        movingObjContainer.transform.localPosition =
            new Vector3(ResolutionHelper.screenWidth,
                        movingObjContainer.transform.localPosition.y);
        movingObjContainer.transform.localPosition = Vector3.up *
            movingObjContainer.transform.localPosition.y;

        int curTrackArrayIndex = GetTrackArrayIndexByTrackID(this.prevLevelRows);
        int nextTrackArrayIndex = GetTrackArrayIndexByTrackID(tileRows);
        tracks[curTrackArrayIndex].GetComponent<UIPanel>().depth = 1;
        tracks[nextTrackArrayIndex].GetComponent<UIPanel>().depth = 2;
        tracks[curTrackArrayIndex].gameObject.SetActive(true);
        Anims.PerformAfterDelay(new Anims.SetActive(false),
            tracks[curTrackArrayIndex].gameObject, duration * 1.05f);
        activeTrack.localPosition = activeTrack.localPosition +
            Vector3.right * ResolutionHelper.screenWidth;
        Anims.Perform(new Anims.ActionEase(
             new Anims.MoveBy(duration, ResolutionHelper.screenWidth * Vector3.left),
             Interpolation.type.SineInOut), activeTrack);
        
        soundManager.PlaySoundOnce(SND_ID_SCROLLING_LEV_TRANS);
    }

    /// <summary>
    /// Track ID is the row count. For example, 3 rows map to tracks[1].
    /// </summary>
    private int GetTrackArrayIndexByTrackID(int _id) {
        return _id - 2;
    }

    private Transform GetTrackByID(int _id) {
        return tracks[GetTrackArrayIndexByTrackID(_id)];
    }

    /// <summary>
    /// Runs after the intro delay: enables Update and switches the sound from the faster loop to
    /// the normal machine loop.
    /// </summary>
    private void ScheduleUpdateCustom() {
        updateCustomRuns = true;

        m_machineSoundIndex = SoundManager.instance.PlaySoundLoop(SND_ID_SCROLLING_MACHINE_LOOP, m_machineSoundIndex);
        SoundManager.instance.StopSound(ref m_machineFasterSoundIndex);
    }

    public bool IsFasterPressed() {
        return (fastForwardMultiplier > 1f);
    }

    /// <summary>
    /// Resets the speed and sounds only if fast-forward was on. The sprite is reset even when
    /// interactions are blocked.
    /// </summary>
    public void FfwButtonUp() {
        if (InteractionsAllowed) {
            if (fastForwardMultiplier != 1) {
                fastForwardMultiplier = 1;

                m_machineSoundIndex = SoundManager.instance.PlaySoundLoop(SND_ID_SCROLLING_MACHINE_LOOP, m_machineSoundIndex);
                SoundManager.instance.StopSound(ref m_machineFasterSoundIndex);
            }
        }
        button.spriteName = "button";
    }

	/// <summary>
	/// The configured multiplier is applied to the step every frame in Update until FfwButtonUp.
	/// The faster loop replaces the normal loop.
	/// </summary>
	public void FfwButtonDown() {
		if (InteractionsAllowed) {
            fastForwardMultiplier = Vars.i.GetFloat(
				"ScrollingSilhouettes_fast_forward_speed_multiplier");

            SoundManager.instance.PlaySoundOnce(SND_ID_SCROLLING_FASTER_BTN_D);
			
            m_machineFasterSoundIndex = SoundManager.instance.PlaySoundLoop(SND_ID_SCROLLING_MACHINE_LOOP_FASTER, m_machineSoundIndex);
            SoundManager.instance.StopSound(ref m_machineSoundIndex);

            button.spriteName = "button_d";
		}
	}

    /// <summary>
    /// Each touch gets its own list of clickable discs and its own event. Clearing lastTouchObjects
    /// afterwards makes each touch handled only once.
    /// </summary>
    void LateUpdate() {
        
        if (InteractionsAllowed) {
            if (UICamera.lastTouchObjects.Count > 0) {
                ScrollingItem scrollingItem;
                foreach (List<GameObject> touches in UICamera.lastTouchObjects) {
                    touchedThisFrame =
                        new List<ScrollingItem>(touches.Count);

                    foreach (GameObject go in touches) {
                        // Exceptions from any single object are swallowed, so the remaining
                        // touched objects are still checked.
                        try {
                            scrollingItem =
                                go.GetComponent<ScrollingItem>();
                            if (scrollingItem != null) {
                                if (scrollingItem.isClickable) {
                                    touchedThisFrame.Add(scrollingItem);
                                }
                            }
                        } catch (System.Exception) {
                        }
                    }

                    if (touchedThisFrame.Count >= 1) {
                        DispatchEvent(
                            new ScrollingSilhouettesMultiTouch(touchedThisFrame));
                    }
                }

                UICamera.lastTouchObjects.Clear();
            }
        }
    }

    /// <summary>
    /// Records the touch position for the big label, fades and tints the disc out, and unlinks it
    /// from its ring before ReplaceFoundItem runs. That order makes the row's last-active lookup
    /// skip the found disc.
    /// </summary>
    public void ShowCorrectTouchOnItem(ScrollingItem sItem) {
        lastValidTouchPos = sItem.transform.localPosition;

        SoundCorrect();

        Anims.Perform(new Anims.ScaleTo(animsIntervalsFindItemFadeOut, 0f),
                      sItem);
        Anims.Perform(new Anims.TintTo(animsIntervalsFindItemFadeOut, Color.black),
                      sItem.sprite);

        sItem.MarkAsFound();

        targetsPlaced--;

        sItem.nextItem.prevItem = sItem.prevItem;
        sItem.prevItem.nextItem = sItem.nextItem;

        ReplaceFoundItem(sItem);
        replaceableItems--;

        targetsLeft--;

        UpdateTargetsLabel();
    }

    /// <summary>
    /// Makes every on-screen disc unclickable, shakes the board, and pops the touched disc from
    /// wrongClickScale back to its own scale.
    /// </summary>
    public void ShowWrongTouchOnItem(ScrollingItem s) {
        foreach (List<ScrollingItem> rowItems in activeItems) {
            foreach (ScrollingItem item in rowItems) {
                if (item.inScreen) {
                    item.isClickable = false;
                }
            }
        }
        Shake();

        Vector3 initialScale = s.transform.localScale;

        s.transform.localScale = wrongClickScale * Vector3.one;
        Anims.Perform(new Anims.ActionEase(
            new Anims.ScaleTo(animsIntervalsFindItemFadeOut * 2, initialScale),
            Interpolation.type.BackOut), s);
    }

    /// <summary>
    /// Puts the first spare disc into the found disc's board slot and links it right after the
    /// row's last active disc. As it is off screen, it is the next disc SpawnNewTile brings in.
    /// Each spare can be used only once.
    /// </summary>
    private void ReplaceFoundItem(ScrollingItem s) {
        int col = s.col;
        int row = s.row;

        //add to canvas
        //grab from extras pool
        //insert in canvas pool
        ScrollingItem bItem = itemsExtraPool[0];
        itemsPool[row * maxItemTypesPerRow + col] = bItem;
        itemsExtraPool.Remove(bItem);

        //put in item pool
        itemsFoundPool.Add(s);

        //update item
        ScrollingItem lastItem = GetLastActiveItemInRow(row);

        bItem.row = s.row;
        bItem.col = s.col;
        // The speed is taken from the last active disc's row, which is the same row as the found
        // disc.
        bItem.velocity = rowSpeeds[lastItem.row];
        bItem.transform.localPosition = lastItem.transform.localPosition;

        //nextItem correction
        ScrollingItem childItem = lastItem.nextItem;

        bItem.prevItem = lastItem;
        bItem.nextItem = childItem;

        lastItem.nextItem = bItem;
        childItem.prevItem = bItem;

        //scroll!
        bItem.inScreen = false;
    }

    /// <summary>
    /// Shows a large fading count at the last touch position, or at the origin at the start of the
    /// level. This happens at the start and whenever the remaining count reaches the configured
    /// threshold or drops below it.
    /// </summary>
    private void UpdateBigTargetsLabel() {
        if (targetsLeft <= Vars.i.GetInt("ScrollingSilhouettes_max_items_to_show_big_label") ||
            targetsLeft == levelTargets) {
            targetsLabelBig.enabled = true;

            targetsLabelBig.transform.localPosition = lastValidTouchPos;

            targetsLabelBig.text = targetsLeft.ToString();

            Anims.Cancel(targetsLabelBig);
            // Starts the count at three times its size and the configured opacity, then fades it
            // out and scales it toward the target scale before hiding it.
            targetsLabelBig.transform.localScale = Vector3.one * 3;
            targetsLabelBig.alpha = Vars.i.GetFloat("ScrollingSilhouettes_total_items_big_opacity");

            float duration = Vars.i.GetFloat("ScrollingSilhouettes_total_items_big_dur");
            Anims.Perform(new Anims.FadeTo(duration, 0),
                          targetsLabelBig);
            Anims.Perform(new Anims.Action[] {
                new Anims.ScaleTo(duration,
                                  Vars.i.GetFloat(
                    "ScrollingSilhouettes_total_items_big_target_scale")),
                    new Anims.SetActive(false)
             }, targetsLabelBig);
        }
    }

    /// <summary>
    /// Touch is blocked and the rows slow down during the deceleration interval. The discs then fly
    /// off, and the end-level completion runs after both intervals.
    /// </summary>
    protected override void ShowLevelLost() {
        Anims.PerformAfterDelay(new Anims.Callback(CustomEndLevelAnim),
                                gameObject, animsIntervalsGameOverDecceleration);
        Anims.PerformAfterDelay(new Anims.Callback(EndLevelAnimsComplete), gameObject,
                          animsIntervalsGameOverDecceleration + animIntervalsCustomEndLevel);

        DisableTouch();

        soundManager.PlaySoundOnce(gsHelper.SND_ID_ANSWER_WRONG);

        levelEnded = true;
    }

    protected override void ShowLevelWon() {
        Anims.PerformAfterDelay(new Anims.Callback(CustomEndLevelAnim),
                                gameObject, animsIntervalsGameOverDecceleration);
        Anims.PerformAfterDelay(new Anims.Callback(EndLevelAnimsComplete), gameObject,
                          animsIntervalsGameOverDecceleration + animIntervalsCustomEndLevel);

        DisableTouch();

        levelEnded = true;
    }

    /// <summary>
    /// Stops Update and moves each disc by its x plus or minus two screen widths, then hides it.
    /// For example, a left-to-right disc at x 300 on a 1024 screen moves by −1748.
    /// </summary>
    private void CustomEndLevelAnim() {
        updateCustomRuns = false;
        for (int i = 0; i < tileRows; i++) {
            bool wentLeftToRight = leftToRightRow[i];

            List<ScrollingItem> rowItems = activeItems[i];
            for (int j = 0; j < rowItems.Count; j++) {
                ScrollingItem scrollingItem = rowItems[j];

                Vector3 velocity = scrollingItem.transform.localPosition.x * Vector3.right;

                if (wentLeftToRight) {
                    velocity.x -= 2 * ResolutionHelper.screenWidth;
                } else {
                    velocity.x += 2 * ResolutionHelper.screenWidth;
                }

                Anims.Perform(new Anims.Action[] {
                    new Anims.ActionEase(new Anims.MoveBy(animIntervalsCustomEndLevel,
                                      velocity), Interpolation.type.BackIn),
                    new Anims.SetActive(false)
                }, scrollingItem.gameObject);
            }

        }

        EnableTouch();
    }

    //   ===   CHEAT SHEET METHODS   ===

    protected override void DoSimulateCorrectAnswer() {
        DispatchEvent(new CorrectMoveSimulation());
    }

    /// <summary>
    /// Collects at most one on-screen, unfound target disc per row, the first one in each row's
    /// list.
    /// </summary>
    protected override void DoSimulatePartialCorrectAnswer() {
        List<ScrollingItem> correctItems =
            new List<ScrollingItem>();

        foreach (List<ScrollingItem> rowList in activeItems) {
            foreach (ScrollingItem sItem in rowList) {
                if (sItem.inScreen &&
                    sItem.gameObject.activeSelf &&
                    !sItem.found &&
                    sItem.item.itemId.Equals(targetItem.itemId)) {
                    correctItems.Add(sItem);
                    break;
                }
            }
        }

        DispatchEvent(new ScrollingSilhouettesMultiTouch(correctItems));
    }

    /// <summary>
    /// Collects at most one on-screen, unfound disc per row whose item is not the target.
    /// </summary>
    protected override void DoSimulateWrongAnswer() {
        List<ScrollingItem> wrongItems =
            new List<ScrollingItem>();

        foreach (List<ScrollingItem> rowList in activeItems) {
            foreach (ScrollingItem sItem in rowList) {
                if (sItem.inScreen &&
                    sItem.gameObject.activeSelf &&
                    !sItem.found &&
                    !sItem.item.itemId.Equals(targetItem.itemId)) {
                    wrongItems.Add(sItem);
                    break;
                }
            }
        }

        DispatchEvent(new ScrollingSilhouettesMultiTouch(wrongItems));
    }

    //   ===   OVERRIDE-ABLE STUFF   ===

    public override bool AnswerIsGradual {
        get {
            return true;
        }
    }

    //   ===   DELETE UNMANAGED OBJECTS   ===
    void OnDestroy() {
        if (txDiscs != null) {
            txDiscs.Delete();
        }
        Destroy(targetItemPortrait.mainTexture);
        Destroy(targetItemPortraitCopy.mainTexture);
    }
}
