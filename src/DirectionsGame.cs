/*
 * Builds and scores one round of a direction-spotting puzzle: several copies of one item sprite,
 * sized by rank and turned in one of four directions, are packed around the centre of a fixed
 * container. The player must touch the direction of the smallest item. ResetLevelParams only asks
 * for sprites by event. The reply in OnItemSpritesTaken stores them, runs GenerateLevel, flags the
 * level ready and then scores it with calculateDifficulty, which reads the lists and ids
 * GenerateLevel leaves behind. GenerateLevel calls setDifficulty and SelectItemType, then retries
 * sizes, directions and positions in nested loops until the shape fits or the retry budgets run
 * out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;
using Logging = ValleRia.Logging;

public class DirectionsGame : MiniGame
{
    /// <summary>
    /// Item types are 1-based. Type 2 is used for the first answer of a session at level 0, and it
    /// is the first choice when random selection fails.
    /// </summary>
    private const int EASIEST_ITEM = 2;
    /// <summary>
    /// Used only when the fallback type 2 equals the previous type, so the fallback never repeats
    /// the last round's type.
    /// </summary>
    private const int LAST_FALLBACK_ITEM = 6;

    private const int MAX_CNT_ITEM_TYPE = 10;    // how many loops to find one valid item type candidate
    private const int MAX_CNT_TOTAL_ITEMS = 15;	 // how many loops to reduce total items if shape is still invalid
    private const int MAX_CNT_ITEM_POSITIONING = 10;	// how many loops will try to place each item (in a valid shape)
    private const int MAX_CNT_ITEM_SIZE = 30;	 // how many loops will try to give sizes to items (before reducing the allowed item width/height)

    /// <summary>
    /// L and R have even codes, U and D have odd codes, so two directions are parallel exactly when
    /// their codes share parity. Directions are drawn as Random.Range(0, 4) and compared as plain
    /// ints, including the touch index in ManageTouchAt.
    /// </summary>
    enum directions {
        DIRECTION_U = 1,
        DIRECTION_R = 2,
        DIRECTION_D = 3,
        DIRECTION_L = 0
    }


    public UIAtlas itemHdAtlas;


    public GameObject items;
    public GameObject item;
    /// <summary>
    /// Count of item types, taken from the length of the difficulty array. Random candidates run
    /// over 1..AVAILABLE_ITEMS.
    /// </summary>
    private int AVAILABLE_ITEMS;
    
    // -------------------------------------- DIFFICULTY PARAMS -------------------------------------------
    private int MAX_ITEM_HEIGHT;    // the width will be scaled accordingly
    /// <summary>
    /// Base size in px of the smallest item. Every other rank steps up from this value.
    /// </summary>
    private int minItemHeight;
    /// <summary>
    /// Step in px between consecutive size ranks. Normal rounds halve the configured value; insane
    /// rounds use it whole.
    /// </summary>
    private int MIN_ITEM_SIZE_DIFF;
    /// <summary>
    /// Container bounds the whole shape must fit in. The first placed item is centred at half these
    /// values.
    /// </summary>
    private int MAX_SHAPE_WIDTH;
    private int MAX_SHAPE_HEIGHT;
    private Size2D maxGridSize;
    /// <summary>
    /// Added to every rank except the smallest. The gap between the two smallest items is therefore
    /// MIN_ITEM_SIZE_DIFF plus this value.
    /// </summary>
    private int xtraDiffFor2smallestItems;
    private int START_XTRA_DIFF_2_SMALLEST;
    private int END_XTRA_DIFF_2_SMALLEST;
    /// <summary>
    /// The three chances are whole percents from 0 to 100 and are compared against Random.Range(0,
    /// 100). For example, 30 makes about 30% of sizing attempts roll true.
    /// </summary>
    private int chance_for_2_smallest_parallel;
    private int chance_for_2_smallest_neighbors;
    private int chance_for_2_smallest_same_direction;

    // --------------------------------- ITEM DIFFICULTY SETUP ------------------------------------
    private float m_maxItemDifficulty; // passed by Difficulty Params
    /// <summary>
    /// Raw difficulty per item type, indexed by type minus 1. GetItemDifficulty scales it by 100.
    /// </summary>
    private float[] m_itemDifficulties; // from forumla
    /// <summary>
    /// Raw, unscaled difficulty of the chosen type, on the same scale as m_itemDifficulties so
    /// partE can place it between their min and max.
    /// </summary>
    private float m_currentItemDifficulty;

    // ------------------------------------ Animation --------------------------------------------
    private UISprite[][] m_itemSprites;

    //---------------------------------------------------------------running
    private int smallestItemId, smallestItemHeight;               // the beggining
    /// <summary>
    /// Both ids index sizes, itemRectanglesNS and itemDirectionsNS. The heights are the rank sizes
    /// before any width or height is derived from them.
    /// </summary>
    private int secondSmallestItemId, secondSmallestItemHeight;     // the "target"
    /// <summary>
    /// Rebuilt at the end of GenerateLevel with one entry per item id, in id order.
    /// </summary>
    public List<Rect> itemRectanglesNS;
    public List<int> itemDirectionsNS;
    /// <summary>
    /// 1-based. Also picks the sprite row m_itemSprites[m_itemType - 1].
    /// </summary>
    private int m_itemType;    // chosen for this round

    /// <summary>
    /// Can drop by one per outer pass once GenerateLevel exceeds MAX_CNT_TOTAL_ITEMS passes, but
    /// never below 2 by that path.
    /// </summary>
    private int m_totalItems;
    /// <summary>
    /// Direction code of the smallest item. A touch at this index counts as correct.
    /// </summary>
    private int correctDirection;
    /// <summary>
    /// Width over height of the chosen type's first sprite bounds, used to turn each rank size into
    /// a rect.
    /// </summary>
    private float widthHeigthRatio;

    /// <summary>
    /// Starts at -1 so no type is excluded on the first selection.
    /// </summary>
    private int m_previousItemType; // to avoid repetition

    /// <summary>
    /// One flag per type (index type minus 1). Flagged types are refused by IsItemValid.
    /// excludedItems counts the flags set, and maxExcludedItems caps it.
    /// </summary>
    private List<bool> m_tooLargeItems; // items that went over maxItemGridSize more than X times
    private int excludedItems = 0;
    private int maxExcludedItems;

    private bool autoWin = false;
    public DirectionsGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
    {
    }

    public override String GameID
    {
        get { return "Directions"; }
    }

    /// <summary>
    /// Resets per-game state: the exclusion count, the difficulty table, the container size and the
    /// too-large flags, which start all false with one per type.
    /// </summary>
    protected override void DoInitializeGame()
    {
        excludedItems = 0;
        m_itemDifficulties = Vars.i.GetFloatArray("Directions_item_difficulties_float");
        maxExcludedItems = Vars.i.GetInt("Directions_max_excluded_items");

        // The difficulty array length defines how many item types exist, so the config array and
        // the sprite rows must have one entry per type.
        AVAILABLE_ITEMS = m_itemDifficulties.Length;

        Size2D grid = Vars.i.GetSize("Directions_max_item_grid_size");
        MAX_SHAPE_WIDTH = (int)grid.width;
        MAX_SHAPE_HEIGHT = (int)grid.height;

        m_previousItemType = -1;

        m_tooLargeItems = new List<bool>(AVAILABLE_ITEMS);
        for (int i = 0; i < AVAILABLE_ITEMS; i++)
        {
            m_tooLargeItems.Add(false);
        }
    }

    /// <summary>
    /// Generation does not happen here. The request is answered through OnItemSpritesTaken, which
    /// finishes building the level.
    /// </summary>
    protected override void ResetLevelParams()
    {
        DispatchEvent(new DirectionsRequestItemSprites());
    }

    /// <summary>
    /// Sprites must be stored before GenerateLevel, which reads their bounds for the aspect ratio.
    /// calculateDifficulty comes last because it reads the lists and ids GenerateLevel produced.
    /// </summary>
    public void OnItemSpritesTaken(UISprite[][] _sprites)
    {
        m_itemSprites = _sprites;

        GenerateLevel();

        newLevelIsReady = true;

        calculateDifficulty();
    }

    protected override void setDifficulty()
    {
        // Re-read on every call, so the insane factor applied further down scales the configured
        // value each time instead of compounding across levels.
        MAX_ITEM_HEIGHT = Vars.i.GetInt("Directions_max_item_height_px");

        if (!GetStats().InsaneRound)
        {
            MIN_ITEM_SIZE_DIFF = Vars.i.GetInt("Directions_min_item_length_diff_px") / 2;

            Range total_items = Vars.i.GetRange("Directions_total_items");
            m_totalItems = Mathf.RoundToInt(getLvlProgressParam(total_items));

            Range xtra_diff = Vars.i.GetRange("Directions_2_smallest_xtra_diff");
            // CeilToInt rounds any fraction up, so 3.2 px of extra gap becomes 4.
            xtraDiffFor2smallestItems = Mathf.CeilToInt(getLvlProgressParam(xtra_diff));

            Range parallel = Vars.i.GetRange("Directions_2_smallest_are_parallel");
            // Progress values are scaled by 100 into whole percents. For example, 0.25 becomes 25
            // and beats Random.Range(0, 100) about a quarter of the time.
            chance_for_2_smallest_parallel = Mathf.RoundToInt(100 * getLvlProgressParam(parallel));

            Range maxDifficulty = Vars.i.GetRange("Directions_max_item_difficulty");
            // Kept on the same ×100 scale as GetItemDifficulty so IsItemValid compares like with
            // like.
            m_maxItemDifficulty = 100 * getLvlProgressParam(maxDifficulty);

            Range neighbors = Vars.i.GetRange("Directions_2_smallest_are_neighbors");
            chance_for_2_smallest_neighbors = Mathf.RoundToInt(100 * getLvlProgressParam(neighbors));

            Range sameDir = Vars.i.GetRange("Directions_2_smallest_same_direction");
            chance_for_2_smallest_same_direction = Mathf.RoundToInt(100 * getLvlProgressParam(sameDir));

            Range minItemHgt = Vars.i.GetRange("Directions_item_height_px");
            minItemHeight = Mathf.RoundToInt(getLvlProgressParam(minItemHgt));
        }
        else
        {
            // Insane rounds take the full minimum length difference, with no halving.
            MIN_ITEM_SIZE_DIFF = Vars.i.GetInt("Directions_insane_min_item_length_diff_px");
            MAX_ITEM_HEIGHT = (int)(MAX_ITEM_HEIGHT * Vars.i.GetFloat("Directions_insane_max_item_height_factor"));

            Range total_items = Vars.i.GetRange("Directions_insane_total_items");
            // Insane values come from a random point in each range rather than from level
            // progress. Random.Range(0, 100) on ints yields 0 to 99.
            m_totalItems = Mathf.RoundToInt(total_items.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));

            Range xtra_diff = Vars.i.GetRange("Directions_insane_2_smallest_xtra_diff");
            xtraDiffFor2smallestItems = Mathf.CeilToInt(xtra_diff.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));

            Range parallel = Vars.i.GetRange("Directions_insane_2_smallest_are_parallel");
            // The parallel chance is drawn directly as a float between the range ends, then scaled
            // to a percent.
            chance_for_2_smallest_parallel = Mathf.RoundToInt(100 * UnityEngine.Random.Range(parallel.min, parallel.max));

            Range maxDifficulty = Vars.i.GetRange("Directions_insane_max_item_difficulty");
            m_maxItemDifficulty = Mathf.Round(100 * maxDifficulty.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));

            Range neighbors = Vars.i.GetRange("Directions_insane_2_smallest_are_neighbors");
            chance_for_2_smallest_neighbors = Mathf.RoundToInt(100 * neighbors.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));

            Range sameDir = Vars.i.GetRange("Directions_insane_2_smallest_same_direction");
            chance_for_2_smallest_same_direction = Mathf.RoundToInt(100 * sameDir.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));

            Range minItemHgt = Vars.i.GetRange("Directions_insane_item_height_px");
            minItemHeight = Mathf.RoundToInt(minItemHgt.InterpolateRange(100, UnityEngine.Random.Range(0, 100)));
        }
    }

    /// <summary>
    /// Picks the round's item type. The first answer of a session is the easiest type; otherwise it
    /// tries random candidates that pass IsItemValid, then falls back. It also records the previous
    /// type and loads the chosen type's raw difficulty.
    /// </summary>
    private void SelectItemType()
    {
        bool found = false;
        string foundBy = String.Empty;

        if (GetStats().TotalAnswers == 0 && GetStats().Level == 0)
        {
            // first ever answered item is always the easiest
            m_itemType = EASIEST_ITEM;

            found = true;
            foundBy = "EASIEST";
        }
        else
        {
            int numTries = 0;
            while (true)
            {
                // The int overload of Random.Range excludes the upper bound, so this yields
                // 0..N-1, and adding 1 gives types 1..N.
                int candidate = UnityEngine.Random.Range(0, AVAILABLE_ITEMS) + 1;  // item types are 1-based


                if (IsItemValid(candidate))
                {
                    m_itemType = candidate;
                    found = true;
                    foundBy = "RANDOM";

                    break;  // OK candidate found
                }

                // Post-increment means the check passes for counts 0 through 10 and breaks on the
                // 12th rejected candidate.
                if (numTries++ > MAX_CNT_ITEM_TYPE)
                {
                    break; // candidate NOT found
                }
            }
        }

        // The fallback skips IsItemValid, so it may pick a type that is flagged too large or is
        // above the difficulty cap.
        if (!found)
        {
            // this is a fallback. Should not be used often
            m_itemType = EASIEST_ITEM;
            foundBy = "FALLBACK";
            if (m_itemType == m_previousItemType)
            {
                m_itemType = LAST_FALLBACK_ITEM;
                foundBy = "LAST_FALLBACK";
            }
            Logging.Logger.Error("Directions algorithm could not select an item that matches all criteria for level " + GetStats().Level + " --> will use Item" + m_itemType + " as a fallback.");
        }

        Logging.Logger.Debug(" Selected item type: <color=#ffffff>" + m_itemType + "</color>, prev: " + m_previousItemType + ", foundBy: " + foundBy);

        // Stored after every selection so the next IsItemValid call rejects this type.
        m_previousItemType = m_itemType;

        // --------------------- Item difficulty setup ----------------
        m_currentItemDifficulty = GetItemDifficulty(m_itemType) / 100;
    }

    /// <summary>
    /// Returns the table value on a 0–100 scale. For example, an entry of 0.35 for type 3, read at
    /// index 2, gives 35.
    /// </summary>
    private float GetItemDifficulty(int _itemType)
    {
        return 100f * m_itemDifficulties[_itemType - 1]; // item types are 1-based --> array position = _itemType - 1
    }

    private bool IsItemTooBig(int _itemType)
    {
        return m_tooLargeItems[_itemType - 1];
    }

    /// <summary>
    /// A type passes only if it is 1 or higher, its scaled difficulty is within
    /// m_maxItemDifficulty, it differs from the previous type and it is not flagged too large.
    /// </summary>
    private bool IsItemValid(int _itemType)
    {
        if (_itemType < 1) return false; // shouldnt happen;

        float itemDifficulty = GetItemDifficulty(_itemType);

        return (itemDifficulty <= m_maxItemDifficulty && _itemType != m_previousItemType && !IsItemTooBig(_itemType));
    }

    /// <summary>
    /// Nested retries run in this order. The outer loop picks the type and may shrink the item
    /// count. The sizing loop sets rank sizes and directions, and gives up after MAX_CNT_ITEM_SIZE
    /// attempts by cutting the height ceiling by 10%. The positioning loop packs rects, with up to
    /// 11 trials. A fitting layout is kept in the backups and marked by a positive shapeRect width.
    /// </summary>
    private void GenerateLevel()
    {
        // Must run first, because the item count, sizes, chances and MAX_ITEM_HEIGHT used below
        // all come from it.
        setDifficulty();

        DateTime startTime = DateTime.Now;

        // ------------- level params
        int[] sizes = new int[0]; // heights
        // The backups hold the last layout that fit. The working arrays are reallocated on each
        // attempt, so a backup is not overwritten by later tries.
        int[] directions = new int[0];
        int[] backup_directions = new int[0];
        Rect[] itemRects = new Rect[0];
        Rect[] backup_itemRects = new Rect[0];
        Rect shapeRect = new Rect();

        // Origin-anchored area that both corners of the finished shape must lie in.
        Rect container = new Rect(0, 0, MAX_SHAPE_WIDTH, MAX_SHAPE_HEIGHT);

        int totalTries = 0;
        // Type of the previous level, used to force a different type this round.
        int previousItemType = m_itemType;
        // Ceiling in px for the tallest item. It drops to 90% after each failed sizing round, for
        // example 200, then 180, then 162.
        int previousMaxHeight = MAX_ITEM_HEIGHT;
        while (true) /* outer */
        {
            // also considering that an item can be selected twice in a row
            while (m_itemType == previousItemType)
            {
                SelectItemType();
            }

            // Once more than 15 outer passes have run, each further pass removes one item,
            // stopping at 2.
            if (++totalTries > MAX_CNT_TOTAL_ITEMS)
            {
                if (m_totalItems > 2)
                {
                    m_totalItems--;
                    Logging.Logger.Error("Too many attempts. Will reduce the total items by 1, to: " + m_totalItems);
                }
            }

            int sizingAttempts = 0;

            // Ratio comes from the first sprite of the chosen type. The sprite rows must be
            // indexed by type minus 1.
            UISprite m_previewSprite = m_itemSprites[m_itemType - 1][0];
            Vector3 spriteSize = m_previewSprite.CalculateBounds().size;
            widthHeigthRatio = spriteSize.x / spriteSize.y;
            bool sizingFailed = false;
            while (true)
            {
                ++sizingAttempts;
                // first step: define relative sizes of items
                int rnd = UnityEngine.Random.Range(0, 100);
                // The parallel, neighbour and same-direction flags are re-rolled on every sizing
                // attempt.
                bool parallel = rnd < chance_for_2_smallest_parallel;
                
                int rnd2 = UnityEngine.Random.Range(0, 100);
                bool neighbors = rnd2 < chance_for_2_smallest_neighbors;

                int rnd3 = UnityEngine.Random.Range(0, 100);
                bool sameDirection = rnd3 < chance_for_2_smallest_same_direction;

                // With only two items, a parallel same-direction pair would put both on
                // correctDirection, and the all-same check below would reject every direction set
                // forever.
                if (m_totalItems <= 2)
                {
                    sameDirection = false;
                }

                sizes = new int[m_totalItems];
                // itemsRndSortOrder[k] holds the id of the item with the k-th smallest size.
                // Shuffling spreads the size ranks over random ids.
                int[] itemsRndSortOrder = new int[m_totalItems];
                for (int i = 0; i < m_totalItems; i++)
                {
                    itemsRndSortOrder[i] = i;
                }

                AppCommon.ShuffleIntArray(itemsRndSortOrder);

                while (true)
                {
                    for (int it = 0; it < m_totalItems; it++)
                    {
                        // With minItemHeight 40, step 10, extra 5 and four items, the ranks get
                        // 40, 55, 65 and 75.
                        sizes[itemsRndSortOrder[it]] = minItemHeight + it * MIN_ITEM_SIZE_DIFF;
                        if (it > 0) sizes[itemsRndSortOrder[it]] += xtraDiffFor2smallestItems;
                    }

                    while (true)
                    {
                        // The tallest rank is the last entry. For a ceiling of 100 and a tallest
                        // of 75, 25 px remain to hand out. A negative value, when the tallest is
                        // already over the ceiling, leaves sizes unchanged.
                        int extraSpaceToDistribute = (previousMaxHeight - sizes[itemsRndSortOrder[m_totalItems - 1]]);   // remaining px up to maxHeight considering tallest item

                        // At 1 or below, Random.Range(0, 1) could only return 0, so no further
                        // growth is possible.
                        if (extraSpaceToDistribute <= 1) break;

                        // Each round adds the same amount to every rank from distrRange up, which
                        // keeps the size order. A start of 1 is moved to 0 so the gap between the
                        // two smallest never changes. The tallest is always included and gets
                        // strictly less than the remaining space, so it stays under the ceiling
                        // and the remainder shrinks.
                        int distrRange = UnityEngine.Random.Range(0, m_totalItems); // the bigger the last item, the higher must be this number, so that more space can be given to lower-value items !
                        if (distrRange == 1) distrRange = 0;    // the 2nd smallest item MUST have a fixed distance from 1st smallest
                        int randextraForItems = UnityEngine.Random.Range(0, extraSpaceToDistribute);    // X less pixels to distribute in R range
                                                                                                        // to smallest items

                        for (int i = distrRange; i < m_totalItems; i++)
                        {   

                            sizes[itemsRndSortOrder[i]] += randextraForItems;
                        }
                    }

                    // The enclosing loop body runs exactly once.
                    break;
                }

                // this are defined
                smallestItemId = itemsRndSortOrder[0];
                smallestItemHeight = sizes[itemsRndSortOrder[0]];
                secondSmallestItemId = itemsRndSortOrder[1];
                secondSmallestItemHeight = sizes[itemsRndSortOrder[1]];  // sizes x widthHigthRato == real widths of items

                while (true)
                {   
                     // second step: define rotations based on size order (1, 2, parallel)
                    directions = new int[m_totalItems];
                    // Directions are assigned in rank order, so rank 0 sets correctDirection
                    // before rank 1 is compared against it.
                    for (int i = 0; i < m_totalItems; i++)
                    {                        
                        int randdirection = UnityEngine.Random.Range(0, 4);
                        directions[itemsRndSortOrder[i]] = randdirection;
                        if (i == 1)
                        {
                            // Equal parity means the two directions lie on the same axis, for
                            // example U(1) and D(3).
                            bool parallelToSmallest = (correctDirection % 2 == randdirection % 2);
                            if (parallelToSmallest != parallel)
                            {
                                // Decrementing before continue makes the loop redraw rank 1 until
                                // its axis matches the rolled parallel flag.
                                i--;    // try again for the same item
                                continue;
                            }

                            if (parallelToSmallest)
                            {
                                bool sameAsSmallest = randdirection == correctDirection;
                                if (!sameAsSmallest && sameDirection)
                                {
                                    randdirection = correctDirection;
                                }

                                // Flips to the opposite direction on the same axis: 0 becomes 2, 1
                                // becomes 3, 2 becomes 0 and 3 becomes 1.
                                if (sameAsSmallest && !sameDirection)
                                {
                                    if (correctDirection < 2) randdirection = correctDirection + 2;
                                    else randdirection = correctDirection - 2;
                                }

                                directions[itemsRndSortOrder[i]] = randdirection;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                // this is defined
                                correctDirection = randdirection;
                            }
                        }
                    }

                    // check/correct if all items are in the same direction
                    bool invalidDirections = true;
                    for (int i = 0; i < m_totalItems; i++)
                    {
                        int dir = directions[i];
                        if (dir != correctDirection)
                        {
                            invalidDirections = false;
                        }
                    }

                    if (!invalidDirections)   // everything is fine
                    {
                        break;
                    }
                }

                // third step: set widths
                itemRects = new Rect[m_totalItems];

                for (int i = 0; i < m_totalItems; i++)
                {
                    int width;
                    int height;
                    // For an odd code the size is the height; for an even code it is the width,
                    // and the other side is size × ratio. With ratio 2 and size 50, odd gives
                    // 100×50 and even gives 50×100.
                    if (directions[i] % 2 != 0) // horizontals
                    {
                        height = sizes[i];
                        width = Mathf.RoundToInt(height * widthHeigthRatio);
                    }
                    else
                    {
                        width = sizes[i];
                        height = Mathf.RoundToInt(width * widthHeigthRatio);
                    }

                    itemRects[i] = new Rect(0, 0, width, height);
                }

                // fourth step: generate position --> Some rules needto be followed:
                // 1) Smallest item is always in the center
                // 2) Other items must touch 1-2 other items
                // 3) Contact directions should be random
                // 4) Items touching (1-2)
                // 5) Smallest MUST NOT meet this condition, since we want to position it again in the center 
                int positionGenerationTrials = 0;
                bool failedToGeneratePositions = false;
                while (true)
                {
                    positionGenerationTrials++;

                    // The item first in this shuffled order is the one placed at the centre.
                    int[] itemsSortOrder = new int[m_totalItems];
                    for (int i = 0; i < m_totalItems; i++)
                    {
                        itemsSortOrder[i] = i;
                    }
                    ShuffleIntArray(itemsSortOrder);

                    int secondItemInSortOrder = 0;
                    int smallestItemInSortOrder = 0;
                    for (int i = 0; i < m_totalItems; i++)
                    {
                        if (itemsSortOrder[i] == secondSmallestItemId)
                        {
                            secondItemInSortOrder = i;
                        }
                        if (itemsSortOrder[i] == smallestItemId)
                        {
                            smallestItemInSortOrder = i;
                        }
                    }

                    // For more than three items, the second smallest is swapped so that whether it
                    // is placed next to the smallest matches the neighbors roll.
                    if (m_totalItems > 3)
                    {
                        // Reorder second smallest item, if outside constraints
                        bool areNeighbors = Mathf.Abs(secondItemInSortOrder - smallestItemInSortOrder) == 1;
                        if (areNeighbors != neighbors)
                        {
                            int indexToSwap;
                            // If they are adjacent but should not be, the second smallest moves to
                            // any slot other than the two involved. If they should be adjacent, it
                            // moves to a slot next to the smallest, which exists for more than
                            // three items and cannot be its own non-adjacent slot.
                            if (areNeighbors)
                            {
                                while (true)
                                {
                                    indexToSwap = UnityEngine.Random.Range(0, m_totalItems);

                                    if (indexToSwap != smallestItemInSortOrder && indexToSwap != secondItemInSortOrder) break;
                                }
                            }
                            else
                            {
                                while (true)
                                {
                                    indexToSwap = UnityEngine.Random.Range(0, m_totalItems);

                                    if (Mathf.Abs(indexToSwap - smallestItemInSortOrder) == 1 && indexToSwap != secondItemInSortOrder) break;
                                }
                            }

                            // swaps the two items in sortorder
                            int temp = itemsSortOrder[indexToSwap];
                            itemsSortOrder[indexToSwap] = itemsSortOrder[secondItemInSortOrder];
                            itemsSortOrder[secondItemInSortOrder] = temp;
                        }
                    }

                    for (int i = 0; i < m_totalItems; i++)
                    {
                        // Rect is a value type, so this is a copy. It must be written back into
                        // itemRects once positioned.
                        Rect rForThisItem = itemRects[itemsSortOrder[i]];

                        // always start from center if first to be positioned
                        rForThisItem.Set(MAX_SHAPE_WIDTH / 2 - rForThisItem.width / 2, MAX_SHAPE_HEIGHT / 2 - rForThisItem.height / 2, rForThisItem.width, rForThisItem.height);

                        if (i == 0)
                        {
                            // no position check is needed, it's always the center
                            itemRects[itemsSortOrder[i]] = rForThisItem;
                        }
                        else
                        {
                            // previous items need to be positioned first
                            // Random position
                            int outOfContainerTries = 0;
                            int positionChanges = 0;
                            // Each collision or bounds problem with a placed item moves this item
                            // flush against that item on a random side. The check then restarts
                            // from the first placed item. Out-of-bounds moves stop after 8, after
                            // which only overlaps move it, and the bounds check below decides the
                            // trial.
                            for (int p = 0; p < i; p++)
                            {
                                Rect pastRect = itemRects[itemsSortOrder[p]];
                                bool tooFarAway = (!container.Contains(new Vector2(rForThisItem.xMin, rForThisItem.yMin)) || !container.Contains(new Vector2(rForThisItem.xMax, rForThisItem.yMax)));
                                // Overlaps in Unity's Rect is strict, so rects that only share an
                                // edge do not count. The second argument also accepts rects with
                                // negative sizes.
                                if (pastRect.Overlaps(rForThisItem, true) || (tooFarAway && outOfContainerTries < 8))
                                {
                                    int randPos = UnityEngine.Random.Range(0, 4);   // 4 possible directions
                                    Vector2 shiftTo = new Vector2(rForThisItem.xMin, rForThisItem.yMin);

                                    switch ((DirectionsGame.directions)randPos)
                                    {
                                        case DirectionsGame.directions.DIRECTION_U: // up
                                            // Only one axis moves. The other coordinate keeps its
                                            // current value, so the contact side and offset vary.
                                            shiftTo.y = pastRect.yMax;
                                            break;
                                        case DirectionsGame.directions.DIRECTION_D: // down
                                            shiftTo.y = pastRect.yMin - rForThisItem.height;
                                            break;
                                        case DirectionsGame.directions.DIRECTION_R: // right
                                            shiftTo.x = pastRect.xMax;
                                            break;
                                        case DirectionsGame.directions.DIRECTION_L: // left
                                            shiftTo.x = pastRect.xMin - rForThisItem.width; // to avoid from appearing inside the item
                                            break;
                                        default:
                                            break;
                                    }

                                    rForThisItem.Set(shiftTo.x, shiftTo.y, rForThisItem.width, rForThisItem.height);

                                    // restart for loop
                                    p = -1;

                                    if (tooFarAway) outOfContainerTries++;
                                }
                            }

                            itemRects[itemsSortOrder[i]] = rForThisItem;
                        }
                    }

                    // check if all items are still inside the shape
                    bool allGood = true;
                    Rect localShapeRect;

                    localShapeRect = new Rect();
                    localShapeRect.xMin = itemRects[0].xMin;
                    localShapeRect.yMin = itemRects[0].yMin;
                    localShapeRect.xMax = itemRects[0].xMax;
                    localShapeRect.yMax = itemRects[0].yMax;

                    for (int i = 1; i < itemRects.Length; i++)
                    {
                        localShapeRect.xMin = localShapeRect.xMin < itemRects[i].xMin ? localShapeRect.xMin : itemRects[i].xMin;
                        localShapeRect.yMin = localShapeRect.yMin < itemRects[i].yMin ? localShapeRect.yMin : itemRects[i].yMin;

                        localShapeRect.xMax = localShapeRect.xMax > itemRects[i].xMax ? localShapeRect.xMax : itemRects[i].xMax;
                        localShapeRect.yMax = localShapeRect.yMax > itemRects[i].yMax ? localShapeRect.yMax : itemRects[i].yMax;
                    }

                    // check if the bounds still fit inside the intended drawing area
                    if (!container.Contains(new Vector2(localShapeRect.xMin, localShapeRect.yMin)) || !container.Contains(new Vector2(localShapeRect.xMax, localShapeRect.yMax)))
                    {
                        allGood = false;
                    }

                    // Cleared on every trial, so a positive width means the last trial fit.
                    shapeRect.Set(0, 0, 0, 0);
                    if (allGood)
                    {
                        shapeRect = localShapeRect;

                        // Stores references to this attempt's arrays. Each sizing attempt
                        // allocates new arrays, so the saved layout survives later attempts.
                        backup_itemRects = itemRects;
                        backup_directions = directions;
                        break;
                    }
                    else
                    {
                        // The trial counter is incremented before this check, so the 11th failed
                        // trial ends positioning for this sizing attempt.
                        if (positionGenerationTrials > 10) {
                            failedToGeneratePositions = true;
                            break;
                        }
                    }

                    continue;
                }

                // On the 31st attempt, the ceiling drops to 90% and the type is flagged too large
                // while the exclusion budget allows, then sizing stops.
                if (sizingAttempts > MAX_CNT_ITEM_SIZE)
                {
                    sizingFailed = true;
                    previousMaxHeight = (int)(0.9f * previousMaxHeight); // decrease to 90% of last
                    if (!m_tooLargeItems[m_itemType - 1] && excludedItems < maxExcludedItems)
                    {
                        m_tooLargeItems[m_itemType - 1] = true; // avoid using this item in the future, as it's too large
                        excludedItems++;
                    }
                    break; // This is a fail
                }

                // Failed layouts get a fresh sizing attempt only while the exclusion budget lasts.
                // Otherwise the last attempt is kept.
                if (failedToGeneratePositions && excludedItems < maxExcludedItems)
                {
                    continue;
                }

                break;
            }

            // Loops back for another outer pass with the lowered ceiling while exclusions remain.
            if (sizingFailed && excludedItems < maxExcludedItems)
            {
               continue;    // continue in outer loop
            }
            else
            {
                break;  // leave outer loop
            }
        }

        // On success the saved layout replaces the working arrays. Without one, the last attempt's
        // rects and directions are published as they stand.
        if (shapeRect.width > 0)
        {
            // success
            itemRects = backup_itemRects;
            directions = backup_directions;
            // Integer percent of the ceiling still in use. For example, 162 of 200 logs 81%.
            Logging.Logger.Info("Final maxItemHeight is <b>" + (100 * previousMaxHeight) / MAX_ITEM_HEIGHT + "%</b> of the original value.");
        }

        // Publishes rects and directions indexed by item id for scoring and for
        // GetCurrentLevelParamsCustom.
        itemRectanglesNS = new List<Rect>(m_totalItems);
        itemDirectionsNS = new List<int>(m_totalItems);
        for (int i = 0; i < m_totalItems; i++)
        {
            itemRectanglesNS.Add(itemRects[i]);
            itemDirectionsNS.Add(directions[i]);
        }

        TimeSpan timeForGenerating = DateTime.Now - startTime;

        // Generation over 250 ms is flagged in the log.
        Logging.Logger.Info("Level generated in <b><color=#ffffff>" + timeForGenerating.TotalMilliseconds + "ms. </color></b>"
                    + (timeForGenerating.TotalMilliseconds > 250 ? ". <color=#ff1010><b>That was too much!</b></color>" : string.Empty));
    }

    /// <summary>
    /// Sums five weighted parts: item count, the size gap of the two smallest items, whether they
    /// are perpendicular, their distance apart and the item type's difficulty. The total then goes
    /// through the insane-round adjustment.
    /// </summary>
    public override void calculateDifficulty()
    {
        Range neighbors_range = Vars.i.GetRange("Directions_2_smallest_xtra_diff");
        Range itemH_range = Vars.i.GetRange("Directions_item_height_px");
        Range total_items_range = Vars.i.GetRange("Directions_total_items");

        // Always interpolates over the normal total-items range, even in insane rounds.
        float partA = Interpolation.Interpolate(0.05f, 0.3f, total_items_range.min, total_items_range.max, m_totalItems, Interpolation.type.SineIn);

        float itemH = MAX_ITEM_HEIGHT - itemH_range.max - MIN_ITEM_SIZE_DIFF - neighbors_range.min;

        float minW = MIN_ITEM_SIZE_DIFF + END_XTRA_DIFF_2_SMALLEST;

        // The input is the height gap between the two smallest items, mapped between itemH and
        // minW.
        float partB = Interpolation.Interpolate(0.1f, 0.4f, itemH, minW, (secondSmallestItemHeight - smallestItemHeight), Interpolation.type.Linear);

        float partC;
        int direction1 = correctDirection;
        int direction2 = itemDirectionsNS[secondSmallestItemId];

        // Same parity means the smallest and second smallest lie on one axis.
        if (Mathf.Abs(direction1 - direction2) % 2 == 0)
        {
            partC = 0f; // parallel
        }
        else
        {
            partC = 0.15f; // perpendicular
        }

        // Distance is measured between the rects' min corners, not their centres.
        Vector2 LS_pos = new Vector2(itemRectanglesNS[smallestItemId].xMin, itemRectanglesNS[smallestItemId].yMin);

        Vector2 SS_pos = new Vector2(itemRectanglesNS[secondSmallestItemId].xMin, itemRectanglesNS[secondSmallestItemId].yMin);

        // itemsD is the mean of the two heights times the ratio. maxR is the container diagonal;
        // for a 400×300 container it is 500.
        float itemsD = (smallestItemHeight + secondSmallestItemHeight) * (widthHeigthRatio) * 0.5f; // the average size is considered, as a "safe zone"
        float maxR = Mathf.Sqrt(Mathf.Pow(MAX_SHAPE_HEIGHT, 2) + Mathf.Pow(MAX_SHAPE_WIDTH, 2));  // hypotenuse of the rectangle

        float x_diff = Mathf.Abs(LS_pos.x - SS_pos.x);
        float y_diff = Mathf.Abs(LS_pos.y - SS_pos.y);

        float objDistance = Mathf.Sqrt(Mathf.Pow(x_diff, 2) + Mathf.Pow(y_diff, 2));

        float partD = Interpolation.Interpolate(0.05f, 0.15f, itemsD, maxR, objDistance, Interpolation.type.SineOut);

        // max data
        float minItemDiff = 1000f;
        float maxItemDiff = 0f;

        for (int i = 0; i < AVAILABLE_ITEMS; i++)
        {
            float prob = m_itemDifficulties[i];
            if (prob < minItemDiff)
            {
                minItemDiff = prob;
            }
            if (prob > maxItemDiff)
            {
                maxItemDiff = prob;
            }
        }

        // Uses the raw, unscaled difficulty, matching the table's min and max.
        float partE = Interpolation.Interpolate(0f, 0.15f, minItemDiff, maxItemDiff, m_currentItemDifficulty, Interpolation.type.SineOut);

        scoreDifficultyParams.levelDifficulty = 0;
        scoreDifficultyParams.levelDifficulty += partA;
        scoreDifficultyParams.levelDifficulty += partB;
        scoreDifficultyParams.levelDifficulty += partC;
        scoreDifficultyParams.levelDifficulty += partD;
        scoreDifficultyParams.levelDifficulty += partE;

        checkAdjustDifficultyForInsaneRound();
    }

    protected override LevelParams GetCurrentLevelParamsCustom()
    {
        // Hands the view the type, per-id directions and rects, and the answer direction.
        return new DirectionsParams(m_itemType, itemDirectionsNS, itemRectanglesNS, correctDirection);
    }

    /// <summary>
    /// index is a direction code, 0 to 3, and is correct only when it equals the smallest item's
    /// direction.
    /// </summary>
    public void ManageTouchAt(int index)
    {
        if (index == correctDirection)
        {
            ManageCorrectTouchAt(index);
        }
        else
        {
            ManageWrongTouchAt(index);
        }
    }

    /// <summary>
    /// Runs the base correct-answer handling, then dispatches a delayed touch event carrying the
    /// outcome and the touched index.
    /// </summary>
    private void ManageCorrectTouchAt(int index)
    {
        ManageCorrectTouch();
        
        Dictionary<string, object> dict = new Dictionary<string, object>(2);

        dict.Add(GameScene.kGameScene_Touch_outcome, true);
        dict.Add(GameScene.kGameScene_TouchedObjIndex, index);

        DispatchEvent(new DelayedTouch(dict));
    }

    /// <summary>
    /// Mirror of the correct case with a false outcome.
    /// </summary>
    private void ManageWrongTouchAt(int index)
    {
        ManageWrongTouch();

        Dictionary<string, object> dict = new Dictionary<string, object>(2);

        dict.Add(GameScene.kGameScene_Touch_outcome, false);
        dict.Add(GameScene.kGameScene_TouchedObjIndex, index);

        DispatchEvent(new DelayedTouch(dict));
    }

    


    private int[] shuffleIntArray(int[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int r = UnityEngine.Random.Range(0, i);
            int tmp = array[i];
            array[i] = array[r];
            array[r] = tmp;
        }
        return array;
    }

    /// <summary>
    /// One choice per direction code.
    /// </summary>
    public override int MultipleChoiceFactor
    {
        get { return 4; }
    }
}
