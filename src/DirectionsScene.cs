/*
 * Runs a directions puzzle screen: it pools item sprites up front, lays out each level's item set
 * from rectangles and directions, and animates it in on a scrolling paper roll. InitUICustom must
 * run first, since it builds one inactive container of maxItems sprites per item type. Each
 * UpdateUI then unpacks DirectionsParams, BuildLevel places and rotates the chosen container's
 * sprites, and AnimateRoller slides the old container out and the new one in, moves the roller,
 * fades the lamps and swings the gauge. Arrow taps become SingleTouch events carrying the
 * direction value, and delayed verdicts return through ManageDelayedCorrectTouch and
 * ManageDelayedWrongTouch to light the good or bad lamp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENLALIA;

public class DirectionsScene : GameScene
{
    #region public vars
    /// <summary>
    /// The integer values are U 1, R 2, D 3 and L 0, because (3 + 1) % 4 wraps to zero. These are
    /// the values this scene sends in SingleTouch events and the values it expects in
    /// itemDirections.
    /// </summary>
    private enum directions 
    {
        DIRECTION_U = (0 + 1),
        DIRECTION_R = (1 + 1),
        DIRECTION_D = (2 + 1),
        DIRECTION_L = (3 + 1) % 4
    }
    
    public UIAtlas itemAtlas;
    
    
    // overall item window layer
    public Transform itemWindow;
    

    // roller
    public UISprite paperRoller;
    /// <summary>
    /// Height of the paper roller's bounds. The container slides and the roller move both use it as
    /// their travel distance.
    /// </summary>
    private float rollerOffset;
    /// <summary>
    /// The roller's resting local position, restored before every roll so that repeated levels
    /// don't make it drift.
    /// </summary>
    private Vector3 rollerPos;
    
    // gauge hand
    public UISprite gaugeHand;

    public UISprite button1;
    public UISprite button2;
    public UISprite button3;
    public UISprite button4;

    public UISprite buttonS1;
    public UISprite buttonS2;
    public UISprite buttonS3;
    public UISprite buttonS4;

    public UISprite lightGood;
    public UISprite lightBad;

	public AudioClip SND_ID_DIRECTIONS_NEW_OBJECT;
	public AudioClip SND_ID_DIRECTIONS_BTN_TAP;
	#endregion

	#region private vars

	#region receiving by Dispatch
	/// <summary>
	/// Zero-based index into m_itemContainers; UpdateUI subtracts one from the level's itemType.
	/// </summary>
	int itemType;
	List<int> itemDirections;
	/// <summary>
	/// One rectangle per item to show. Its count becomes totalItems and must be at least one and no
	/// more than maxItems.
	/// </summary>
	List<Rect> itemRectangles;
	
	int totalItems;
	int maxItems; // used to create instances
	
	
	// this task's actual item set (each its own container)
	
	Transform currentItemContainer;
	/// <summary>
	/// The container shown by the previous level, which AnimateRoller slides away; it is null until
	/// a second level is built.
	/// </summary>
	Transform prevItemContainer;
	Transform[] m_itemContainers;
	/// <summary>
	/// Pool indexed [item type][slot], built once in InitUICustom; every level reuses these
	/// sprites.
	/// </summary>
	UISprite[][] m_allItemSprites;
	UISprite[] currentItemSprites;
	
	/// <summary>
	/// BuildLevel compares this with the item set's bounds to center the set.
	/// </summary>
	private Size2D gridSize;
	private Size2D gridCenter;
	#endregion
	
	#region directions
	// correct parameters to the current task
	int correctDirection;
	
	#endregion
	#endregion

	#region scene building
	protected override void InitUICustom()
    {
        // The range's upper bound sets the pool size of every container, so no level may supply
        // more rectangles than this.
        maxItems = (int)Vars.i.GetRange("Directions_insane_total_items").max;

        rollerOffset = paperRoller.CalculateBounds().size.y;
        rollerPos = paperRoller.transform.localPosition;

        //duplicate paper wherein roller
        //  THIS will be the currently visible item holder
        GameObject dup;
        // A copy of the roller is added as its own child, one roller height below it. When
        // AnimateRoller lifts the roller by that same height, the copy moves up with it.
        dup = NGUITools.AddChild(paperRoller.gameObject, paperRoller.gameObject);
        dup.transform.localPosition = Vector3.zero + Vector3.down * rollerOffset;


        #region instantiate all items
        //! we cant instantiate them at runtime because they are the target of things like andys_finger.Position methods,
        // an inititalization task that takes too long.
        //! we cant inactivate some of them because the input dispatchers (in jsons) registers offsets based
        // on the overall RWD.UI widget. An inactive widget would be considered absent and so the x,y offsets
        // would be wrong as a result

        // therefore we store item containers in inactive states here, upon initialization.
        // we keep a reference to them, activate and TRANSITION TO THEM during gameplay.

        gridSize = Vars.i.GetSize("Directions_max_item_grid_size");
        gridCenter = Vars.i.GetSize("Directions_grid_center");

        // Only the array's length is used: one container is made per entry, matching the one-based
        // item types that levels send.
        m_itemContainers = new Transform[Vars.i.GetFloatArray("Directions_item_difficulties_float").Length];

        m_allItemSprites = new UISprite[m_itemContainers.Length][];
        for (int i = 0; i < m_itemContainers.Length; i++)
        {
            m_itemContainers[i] = new GameObject("ItemContainer" + i).transform;
            m_itemContainers[i].parent = itemWindow.transform;

            m_itemContainers[i].localScale = Vector3.one;

            m_itemContainers[i].localPosition = Vector3.zero;

            m_allItemSprites[i] = new UISprite[maxItems];

            for (int j = 0; j < maxItems; j++)
            {
                m_allItemSprites[i][j] = new GameObject("Item_" + (i + 1)).AddComponent<UISprite>();

                m_allItemSprites[i][j].atlas = itemAtlas;

                
                // sibling-parents the item to the container
                m_allItemSprites[i][j].transform.parent = m_itemContainers[i];
                m_allItemSprites[i][j].transform.localScale = Vector3.one;

                // Every slot in container i uses sprite p_item(i+1), so each container shows a
                // single item type.
                m_allItemSprites[i][j].spriteName = "p_item" + (i + 1);

                m_allItemSprites[i][j].depth = 15;

                m_allItemSprites[i][j].MakePixelPerfect();

				// HD builds halve the pixel-perfect size, e.g. 64 by 48 becomes 32 by 24.
				// BuildLevel later overrides the size of each sprite it uses with the size of its
				// rectangle.
				if (ResolutionHelper.IsHdVersion ()) 
				{
					m_allItemSprites[i][j].SetDimensions (m_allItemSprites[i][j].width / 2, m_allItemSprites[i][j].height / 2);
				}

                
                m_allItemSprites[i][j].gameObject.SetActive(false);

                
            }

            m_itemContainers[i].gameObject.SetActive(false);
        }
        #endregion

    }
    /// <summary>
    /// Sends the original pooled item sprites to the andy to be able to manipulate them.
    /// </summary>
    public void DispatchItemSpriteInfo()
    {
        // The event carries the whole pool in the same [type][slot] order, inactive containers and
        // unused slots included.
        ZENLALIA.Model.Events.DirectionsItemSprites thisEvent = new ZENLALIA.Model.Events.DirectionsItemSprites(m_allItemSprites);
        DispatchEvent(thisEvent);
    }

	public override bool UpdateUI(LevelParams parameters)
	{
        #region unpackings
        DirectionsParams directionsParams = (DirectionsParams)parameters;
        // Level item types are one-based, so type 1 selects container 0.
        itemType = directionsParams.itemType - 1;
        itemDirections = directionsParams.itemDirections;
        itemRectangles = directionsParams.itemRectangles;
        correctDirection = directionsParams.correctDirection;
        #endregion

        totalItems = itemRectangles.Count;


        // BuildLevel must run before AnimateRoller, which slides the containers that BuildLevel
        // assigns to prevItemContainer and currentItemContainer.
        BuildLevel();


        AnimateRoller();

        EnableControlsAfterAnims();

		// Touch is opened only after the animations have been scheduled; ButtonPressed and
		// CanTouch check this flag together with InteractionsAllowed.
		isTouchEnabled = true;
		return true;
	}

    #region animation
    // progress child item sprites by roller distance
    private void BuildLevel()
    {
        // discard prev known item container - always animate out, even if same set
        if (prevItemContainer != null)
        {
			// Finishes the animation of the container from two levels back before the next line
			// overwrites the reference, which is the only handle to it.
			Anims.CancelAndFinish(prevItemContainer);
        }
        prevItemContainer = currentItemContainer;


        // When the new level uses the same item type as the last one, prev and current point at
        // the same container.
        currentItemContainer = m_itemContainers[itemType];
        currentItemContainer.gameObject.SetActive(true);
        currentItemSprites = m_allItemSprites[itemType];




        //find the new item-set bounds
        Rect setRect;

        // feed arbitrary item to start size
        setRect = new Rect();
        // The first rectangle seeds the bounds, so an empty rectangle list throws here.
        setRect.xMin = itemRectangles[0].xMin;
        setRect.yMin = itemRectangles[0].yMin;
        setRect.xMax = itemRectangles[0].xMax;
        setRect.yMax = itemRectangles[0].yMax;

        // start loop at index 1 not 0
        for (int i = 1; i < totalItems; i++)
        {
            // compare item by item and expand current rectangle draw distance
            setRect.xMin = setRect.xMin < itemRectangles[i].xMin ? setRect.xMin : itemRectangles[i].xMin;
            // Together these lines grow the union of all rectangles. For example, x 0 y 0 w 10 h
            // 10 plus x 20 y 5 w 10 h 10 gives xMin 0, yMin 0, xMax 30, yMax 15.
            setRect.yMin = setRect.yMin < itemRectangles[i].yMin ? setRect.yMin : itemRectangles[i].yMin;
            setRect.xMax = setRect.xMax > itemRectangles[i].xMax ? setRect.xMax : itemRectangles[i].xMax;
            setRect.yMax = setRect.yMax > itemRectangles[i].yMax ? setRect.yMax : itemRectangles[i].yMax;
        }


		#region align itemset to item grid
        // The shift is half the distance from the set's center to the grid's center. A set
        // centered at x 15 on a 20-wide grid gives (15 - 10) / 2 = 2.5, negated to -2.5. The y
        // part comes out positive, e.g. a center at y 12 on a grid 20 high gives +1.
        Vector3 align = -new Vector3(
            (setRect.xMin + setRect.width / 2 - gridSize.width / 2) / 2f,
            -(setRect.yMin + setRect.height / 2 - gridSize.height / 2) / 2f
            );
		#endregion


		#region setup items
        // The loop relies on totalItems <= maxItems; a larger count indexes past the pool.
        for (int i = 0; i < totalItems; i++)
        {
            UISprite item = currentItemSprites[i];
            Rect itemRect = itemRectangles[i];
            int direction = itemDirections[i];
            
            item.alpha = 0.95f;
            
            int newH = (int)itemRect.height;
            // Below, the rectangle's center becomes the local position, with y negated, and align
            // is then added to it.
            int newW = (int)itemRect.width;

            // align to item grid
            Vector3 offset = new Vector3(
                itemRect.xMax - itemRect.width / 2,
                -(itemRect.yMax - itemRect.height / 2)
                ) + align;
            

            // Up leaves the sprite unrotated and down turns it 180 degrees. Right and left turn it
            // a quarter and swap width and height, so that the rotated sprite still spans its
            // rectangle. A value outside 0 to 3 keeps the rotation from the sprite's previous use.
            switch ((directions)direction)
            {
                case directions.DIRECTION_U:
                    item.transform.eulerAngles = Vector3.zero;
                    break;
                case directions.DIRECTION_D:
                    item.transform.eulerAngles = Vector3.forward * 180;
                    break;
                case directions.DIRECTION_R:
                    item.transform.eulerAngles = Vector3.forward * -90;
                    //for portrait items when in landscape mode
                    newH = (int)itemRect.width;
                    newW = (int)itemRect.height;
                    break;
                case directions.DIRECTION_L:
                    item.transform.eulerAngles = Vector3.forward * 90;
                    //for portrait items when in landscape mode
                    newH = (int)itemRect.width;
                    newW = (int)itemRect.height;
                    break;
                default:
                    break;
            }

            // The size is applied after the switch so that the width and height swap for left and
            // right takes effect.
            item.SetDimensions(newW, newH);
            item.transform.localPosition = offset;

            item.gameObject.SetActive(true);
        }
		#endregion


		#region discard unused items
        // Hides slots left active by a larger earlier level in this same container.
        for (int i = totalItems; i < maxItems; i++)
        {
            currentItemSprites[i].gameObject.SetActive(false);
        }
		#endregion

        // Runs last so every arrow shows its unpressed look for the new level.
        ResetKeypad();
    }

    private void ResetKeypad()
    {
        // Re-enables the four S sprites and shows child 0 of each arrow again.
        buttonS1.enabled = true;
        buttonS2.enabled = true;
        buttonS3.enabled = true;
        buttonS4.enabled = true;
        button1.transform.GetChild(0).gameObject.SetActive(true);
        button2.transform.GetChild(0).gameObject.SetActive(true);
        button3.transform.GetChild(0).gameObject.SetActive(true);
        button4.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Scroll along item set, remove previous set
    /// </summary>
	private void AnimateRoller()
    {
        // Clears the necessary-animations flag. ScheduleNecessaryAnimsOverTrue below sets it back
        // after dur, so the roll counts as one timed block.
        SetNecessaryAnimsOverFalse();
		SchedulePausableSound (SND_ID_DIRECTIONS_NEW_OBJECT, false);

        // load animation vars
        float dur = Vars.i.GetFloat("Directions_roll_dur");
        int travel = Vars.i.GetInt("Directions_roller_travel");

        #region itemset transitioning
        // release current reference if it refers to wrong item set
        Anims.Cancel(prevItemContainer);
        Anims.Cancel(currentItemContainer);

        //slide-away - item container aligned with orange plastering
        if (prevItemContainer != null)
        {
            prevItemContainer.transform.localPosition = Vector3.zero;
            // The old set moves from rest up one roller height and is then hidden. The callback
            // reads the field when it runs, not when it was scheduled, so if prevItemContainer has
            // been reassigned by then, it moves that container instead.
            Anims.Perform(prevItemContainer.gameObject,
                new Anims.Action[]
                {
                    new Anims.ActionEase(new Anims.MoveTo(dur, Vector3.up * rollerOffset), Interpolation.type.SineInOut),
                    new Anims.SetActive(false),
                    new Anims.Callback( delegate{ prevItemContainer.transform.localPosition = Vector3.up * rollerOffset; })
                });
        }

        
        // slide-up - item container aligned with incoming paper roller
        currentItemContainer.transform.localPosition = Vector3.down * rollerOffset;
        // The new set starts one roller height below and rises to rest. The callback re-applies
        // the final position and active state, again through the field as it stands when the
        // callback runs.
        Anims.Perform(currentItemContainer.gameObject,
            new Anims.Action[]
            {
                new Anims.SetActive(true),
                new Anims.ActionEase(new Anims.MoveTo(dur, Vector3.zero), Interpolation.type.SineInOut),
                new Anims.Callback( delegate{ currentItemContainer.transform.localPosition = Vector3.zero;
                                                currentItemContainer.gameObject.SetActive(true); } ),
            });


        // timing strategy - allows discarding the callbacks scheduled before scene timed out
        ScheduleNecessaryAnimsOverTrue(dur);
        #endregion

		#region paper roll transition
        // The roller is snapped back to rollerPos before it moves up by rollerOffset, so every
        // level leaves it in the same place whether or not the previous roll finished.
        Anims.Cancel(paperRoller);

        paperRoller.transform.localPosition = rollerPos;
        Anims.Perform(new Anims.ActionEase(new Anims.MoveBy(dur, Vector3.up * rollerOffset), Interpolation.type.SineInOut), paperRoller);
		#endregion
        
		#region trigger feedback animation
        // Lamps lit by the previous answer fade out and are then hidden. Lamps already hidden just
        // get alpha 0, so the next fade-in starts from transparent.
        float fadeDur = Vars.i.GetFloat("Directions_anims_highlight_fade_out");

        Anims.Cancel(lightGood);
        Anims.Cancel(lightBad);

        if (lightGood.gameObject.activeSelf)
        {
            Anims.Perform(
                new Anims.Action[]
                {
                    new Anims.ActionEase(new Anims.FadeTo(fadeDur, 0f), Interpolation.type.SineIn),
                    new Anims.SetActive(lightGood.gameObject, false),
                },
                lightGood);
        }
        else { lightGood.alpha = 0f; }

        if (lightBad.gameObject.activeSelf)
        {
            Anims.Perform(
            new Anims.Action[]
            {
                new Anims.ActionEase(new Anims.FadeTo(fadeDur, 0f), Interpolation.type.SineIn),
                new Anims.SetActive(lightBad.gameObject, false),
            },
            lightBad);
        }
        else { lightBad.alpha = 0f; }
        #endregion

		#region gauge transition
        GaugeRiseHand();
        #endregion
    }

    /// <summary>
    /// Maps the tapped arrow to a direction: button1 up (1), button2 right (2), button3 down (3),
    /// button4 left (0). Any other object does nothing. The event carries the direction value, and
    /// ButtonPressedAt then adds the visual and sound feedback.
    /// </summary>
    public void ButtonPressed(GameObject go)
    {
        if (isTouchEnabled && InteractionsAllowed)
        {
            directions dir = directions.DIRECTION_U;

            UISprite button = null;

            if (go == button1.gameObject)
            {
                button = button1;
                dir = directions.DIRECTION_U;
            }
            else if (go == button2.gameObject)
            {
                button = button2;
                dir = directions.DIRECTION_R;
            }
            else if (go == button3.gameObject)
            {
                button = button3;
                dir = directions.DIRECTION_D;
            }
            else if (go == button4.gameObject)
            {
                button = button4;
                dir = directions.DIRECTION_L;
            }

            if (button != null)
            {
                ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch((int)dir);
                DispatchEvent(thisEvent);

                ButtonPressedAt((int)dir);
            }
        }
    }

    /// <summary>
    /// The same condition that ButtonPressed checks before it acts on a tap.
    /// </summary>
    public bool CanTouch()
    {
        return InteractionsAllowed && isTouchEnabled;
    }

    /// <summary>
    /// Unlike ButtonPressed, this checks no touch flags and dispatches nothing; it only shows the
    /// press. A value outside the four directions leaves button null and does nothing.
    /// </summary>
    public void ButtonPressedAt(int dir)
    {
        UISprite button = null;

        switch ((directions)dir)
        {
            case directions.DIRECTION_U:
                button = button1;
                break;
            case directions.DIRECTION_R:
                button = button2;
                break;
            case directions.DIRECTION_D:
                button = button3;
                break;
            case directions.DIRECTION_L:
                button = button4;
                break;
        }

        if (button != null)
        {
            // Child 0 of the arrow button is hidden as the pressed look, and ResetKeypad
            // restores it.
            button.transform.GetChild(0).gameObject.SetActive(false);
            soundManager.PlaySoundOnce(SND_ID_DIRECTIONS_BTN_TAP);
        }
    }

    private void GaugeRiseHand()
    {
        Anims.Cancel(gaugeHand);

        // The hand is reset to zero rotation before it turns by -160 degrees. The drop is
        // scheduled after rise plus stay-up time, e.g. 0.4 + 1.0 fires it 1.4 seconds later.
        gaugeHand.transform.rotation = Quaternion.identity;
        Anims.Perform(new Anims.ActionEase(
                        new Anims.RotateBy(Vars.i.GetFloat("Directions_anims_gauge_rise_dur"), -160),
                        Interpolation.type.BounceOut),
                      gaugeHand);

        CallFunc(GaugeDropHand, Vars.i.GetFloat("Directions_anims_gauge_stay_up_dur") + Vars.i.GetFloat("Directions_anims_gauge_rise_dur"));
    }

    private void GaugeDropHand()
    {
        Anims.Cancel(gaugeHand);

        // Snapping to -160 first means the +160 return turn ends at zero even if the rise was cut
        // short.
        gaugeHand.transform.eulerAngles = Vector3.forward * -160;
        Anims.Perform(new Anims.ActionEase(
                        new Anims.RotateBy(Vars.i.GetFloat("Directions_anims_gauge_drop_dur"), 160),
                        Interpolation.type.BounceOut),
                      gaugeHand);
    }
    #endregion

    #region real-time feedback
    protected override void ManageDelayedCorrectTouch(Dictionary<string, object> data)
    {
        object touchedObjectIndex;

        // The TryGetValue result is ignored, so a missing key leaves null, which Convert.ToInt32
        // turns into 0. DisplayCorrectTouchAt doesn't use the index anyway; it lights the single
        // good lamp.
        data.TryGetValue(kGameScene_TouchedObjIndex, out touchedObjectIndex);
        int i = Convert.ToInt32(touchedObjectIndex);

        DisplayCorrectTouchAt(i);
    }
    protected override void ManageDelayedWrongTouch(Dictionary<string, object> data)
    {
        object touchedObjectIndex;

        data.TryGetValue(kGameScene_TouchedObjIndex, out touchedObjectIndex);
        // Same unpacking as the correct case; the bad lamp also ignores the index.
        int i = Convert.ToInt32(touchedObjectIndex);

        DisplayWrongTouchAt(i);
    }
    private void DisplayWrongTouchAt(int index)
    {
        // The lamp is activated before the cancel. The cancel stops AnimateRoller's fade-out,
        // whose last step would otherwise hide the lamp again in the middle of this fade-in.
        lightBad.gameObject.SetActive(true);

        Anims.Cancel(lightBad);
        Anims.Perform(
            new Anims.ActionEase(
                new Anims.FadeTo(Vars.i.GetFloat("Directions_anims_highlight_fade_in"), 1f),
                Interpolation.type.SineOut),
            lightBad);
    }

    private void DisplayCorrectTouchAt(int index)
    {
        // Same order of steps as DisplayWrongTouchAt, applied to the good lamp.
        lightGood.gameObject.SetActive(true);

        Anims.Cancel(lightGood);
        Anims.Perform(
            new Anims.ActionEase(
                new Anims.FadeTo(Vars.i.GetFloat("Directions_anims_highlight_fade_in"), 1f),
                Interpolation.type.SineOut),
            lightGood);
    }
    #endregion
    #endregion


    // reset cleared item containers
    protected override void ResetUI()
    {
        // The guard covers a call made before InitUICustom has built the containers.
        if (m_itemContainers != null && m_itemContainers.Length > 0)
        {
            foreach (var container in m_itemContainers)
            {
                container.gameObject.SetActive(false);
            }
        }
    }

    protected override void DoSimulateCorrectAnswer()
    {
        // Dispatches the correct direction at once, without the press visuals that ButtonPressed
        // adds.
        ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch(correctDirection);
        DispatchEvent(thisEvent);
    }

    protected override void DoSimulateWrongAnswer()
    {
        // For the four enum values, adding one modulo four always gives a different direction: 1
        // (up) becomes 2 (right), and 3 (down) wraps to 0 (left).
        int wrongDir = ((correctDirection + 1) % Enum.GetNames(typeof(directions)).Length);
        ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch(wrongDir);
        DispatchEvent(thisEvent);
    }

    public override bool AnswerIsGradual { get { return false; } }
}
