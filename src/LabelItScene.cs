/*
 * Runs a label-the-item screen: it shows an item texture as a silhouette, rolls a set of word
 * buttons and turns a tap on one of them into a SingleTouch event carrying that button's index.
 * Initialize loads the timing and size constants, and InitUICustom builds one pooled button per
 * entry in buttonPositions. Each UpdateUI swaps in the level's texture, fits and scales the
 * silhouette, relabels the first shownBtns buttons and schedules either a colored reveal or a
 * growing silhouette. ButtonPressedAt lights the item and fades the screen, and the delayed
 * verdict blinks the right lamp for a correct answer or the left lamp for a wrong one. The scene
 * owns the loaded texture and destroys it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENLALIA;


public class LabelItScene : GameScene
{
    public UISprite spriteScreenLid;

    public UITexture itemColoredSpr;
    public UITexture itemSilhouetteSpr;

    public UISprite lightLeft;
    public UISprite lightRight;

    public LabelItButton buttonPrefab;
    /// <summary>
    /// One button per entry in buttonPositions, created once. Each level uses the first shownBtns
    /// of them, and their indices match displayedNames and correctIndex.
    /// </summary>
    private LabelItButton[] buttons;

    public UIPanel buttonsPanel;
    public Vector2[] buttonPositions = new Vector2[8]; // 8 default locations

    private int maxSmallBtnCharLen;
    private int largestWordLen;
    private float animsIntervalsMinSilhuetteHidden;
    private float animsIntervalsMaxSilhuetteHidden;
    private int maxSampleTileWidth;
    private int maxSampleTileHeight;
    private int rollCount;

    private float animsBulbLightOutDur;
    private float animsBulbLightInDur;
    private float animsScreenLitDur;
    private float animsBulbStayLitDur;
    private float animsRollerStepDur;
    /// <summary>
    /// The silhouette's scale for the current level: 1.5 times the scale that fits the item into
    /// the max tile.
    /// </summary>
    private float thisLvlTargetScale;

	public AudioClip SND_ID_LABELIT_BTN_ROLLER;
	public AudioClip SND_ID_LABELIT_NEW_OBJECT;

    #region receiving by Dispatch
    List<string> displayedNames;
    string itemId;
    bool flipY;
    int shownBtns;
    bool willRevealColoredObj;
    /// <summary>
    /// The texture fetched for the current item; it is destroyed when the next item arrives or when
    /// the scene is destroyed.
    /// </summary>
    Texture2D lastTextureLoaded;

    int correctIndex;
    #endregion

    #region scene building
    public override void Initialize()
    {
        // Base setup runs first. InitUICustom later passes animsRollerStepDur to every button, so
        // it relies on these values already being loaded.
        base.Initialize();

        //load constants
        maxSmallBtnCharLen = Vars.i.GetInt("LabelIt_max_small_btn_char_length");
        animsIntervalsMinSilhuetteHidden = Vars.i.GetFloat("LabelIt_anims_intervals_min_silhuette_hidden");
        animsIntervalsMaxSilhuetteHidden = Vars.i.GetFloat("LabelIt_anims_intervals_max_silhuette_hidden");

        Size2D tileSize = Vars.i.GetSize("LabelIt_max_sample_tile_size");
        maxSampleTileWidth = (int)tileSize.width;        
        maxSampleTileHeight = (int)tileSize.height;        
        
        animsBulbLightOutDur = Vars.i.GetFloat("LabelIt_anims_intervals_bulb_glow_out_dur");   
        animsBulbLightInDur = Vars.i.GetFloat("LabelIt_anims_intervals_bulb_glow_in_dur");
        animsScreenLitDur = Vars.i.GetFloat("LabelIt_anims_intervals_screen_light_in_dur");
        animsBulbStayLitDur = Vars.i.GetFloat("LabelIt_anims_intervals_bulb_stay_lit_dur");
        animsRollerStepDur = Vars.i.GetFloat("LabelIt_anims_intervals_roller_step_dur");
    }

    protected override void InitUICustom()
    {
        rollCount = 0;

        // create all buttons at once
        buttons = new LabelItButton[buttonPositions.Length];
        LabelItButton button;
        for (int i = 0; i < buttonPositions.Length; i++)
        {
            // very crucial to add a child into the right panel - else neither
            // super.DispatchInput() will work, nor will NGUI handle input here
            button = NGUITools.AddChild(buttonsPanel.gameObject, buttonPrefab.gameObject).GetComponent<LabelItButton>();

            button.transform.localPosition = buttonPositions[i];

			// Custom OnTouchOff action based on each tap evet locally
			button.SetValues(Vars.i.GetInt("LabelIt_btn_label_travel"), animsRollerStepDur, OnTouchOff);
            // Buttons start disabled; UpdateLabelsAndAnimate brings back the ones a level needs.
            button.Disable();

            buttons[i] = button;
        }
    }
    

    /// <summary>
    /// Update label on each button, and play animation
    /// </summary>
    private void UpdateLabelsAndAnimate()
    {
        //* attempting strict control of timing
        SetNecessaryAnimsOverFalse();

        // Buttons below shownBtns get their next word. On the first level they are restarted; on
        // later levels the roller sound is scheduled instead, once per shown button.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i < shownBtns)
            {
                buttons[i].SetNewWord(displayedNames[i]);

                if (!firstLevelplayed)
                {
                    buttons[i].Restart();
                }
                else
                {
                    SchedulePausableSound(SND_ID_LABELIT_BTN_ROLLER, false);
                }
            }
            else
            {
                buttons[i].Disable();
            }
        }

        // Touch stays off during the label roll and comes back after animsRollerStepDur, the same
        // span for which the necessary-animations flag is held false.
        DisableButtonControls();

        //! after roller animation is done, we can enable controls
        CallFunc(EnableButtonControls, animsRollerStepDur);

        ScheduleNecessaryAnimsOverTrue(animsRollerStepDur);
    }

    private void EnableButtonControls()
    {
        // shownBtns must not exceed buttons.Length, since this loop indexes up to it.
        for (int i = 0; i < shownBtns; i++)
        {
            buttons[i].EnableTouch();
        }
    }

    private void DisableButtonControls()
    {
        for (int i = 0; i < shownBtns; i++)
        {
            buttons[i].UnPress();
            buttons[i].DisableTouch();
        }
    }

    private void CreateButtons()
    {
        // Hides the buttons the level doesn't use; UpdateUI calls this ahead of
        // UpdateLabelsAndAnimate.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i < shownBtns) continue;
            buttons[i].Disable();
        }
    }
    #endregion

    private void ClearSprites()
    {
        if (lastTextureLoaded != null)
        {
            // Both views drop their reference before the shared texture is destroyed, so neither
            // keeps pointing at it.
            itemColoredSpr.mainTexture = null;
            itemSilhouetteSpr.mainTexture = null;

            Destroy(lastTextureLoaded);
        }
    }

    #region button controls
    public override bool UpdateUI(LevelParams lp)
    {
        LabelItLevelParams labelitParams = (LabelItLevelParams)lp;
        displayedNames = labelitParams.displayedNames;
        itemId = labelitParams.itemId;
        flipY = labelitParams.flipY;
        willRevealColoredObj = labelitParams.revealColored;
        correctIndex = labelitParams.correctIndex;

        //number of labels for items
        shownBtns = displayedNames.Count;


        #region preset items
        // Lamps from the previous verdict are stopped and hidden before the new item appears.
        Anims.Cancel(lightRight);
        lightRight.gameObject.SetActive(false);

        Anims.Cancel(lightLeft);
        lightLeft.gameObject.SetActive(false);
        #endregion
        

        #region animate item
        Item item = ItemManager.instance.GetItemByID(itemId);
        // The previous texture is released before the new one is fetched and assigned.
        ClearSprites();

		// prepare texture based on underlying device capabilities
		lastTextureLoaded = item.GetSprite();

		itemColoredSpr.mainTexture = lastTextureLoaded;
        // The colored and silhouette views draw the same texture.
        itemSilhouetteSpr.mainTexture = itemColoredSpr.mainTexture;

		SchedulePausableSound(SND_ID_LABELIT_NEW_OBJECT, false);
        
        //rotate
        itemSilhouetteSpr.transform.rotation = Quaternion.identity;
        // Rotation is cleared first so that the fitted scale and the flip below start from an
        // upright item.
        GetScaledSpriteForItem(item, itemSilhouetteSpr.transform, new Vector2(maxSampleTileWidth, maxSampleTileHeight));
        
        // For example, a fitted scale of 0.4 gives a target of 0.6. Only the x scale is read.
        thisLvlTargetScale = itemSilhouetteSpr.transform.localScale.x * 1.5f;

        // The hidden interval before the reveal is interpolated from the button count, with 2 and
        // 8 given as the count extremes between the min and max interval constants.
        float waitTime = Interpolation.Interpolate(animsIntervalsMinSilhuetteHidden,
                                                 animsIntervalsMaxSilhuetteHidden,
                                                 2f, 8f, //count-extremes 
                                                 shownBtns,// count 
                                                 Interpolation.type.Linear);


        //set final scale - with tween time so late that
        //    it will probably never play in full if animated
        itemSilhouetteSpr.transform.localScale = Vector3.one * thisLvlTargetScale;

        //!flip app upside down
        if (flipY) { itemSilhouetteSpr.transform.eulerAngles += (Vector3.forward * 180f); }
        #endregion


        #region animate labels
        // Unused buttons are disabled before the used ones are relabeled and rolled.
        CreateButtons();
        UpdateLabelsAndAnimate();
        #endregion


        #region animate light
        //setup item color
        itemColoredSpr.transform.rotation = itemSilhouetteSpr.transform.rotation;
        // The colored view copies the rotation and the full target scale here, before the
        // silhouette-only branch below halves the silhouette. In that case ButtonPressedAt copies
        // the scale again.
        itemColoredSpr.transform.localScale = itemSilhouetteSpr.transform.localScale;

        itemColoredSpr.alpha = 0f;
        // In the colored case, the silhouette fades out over the colored item after waitTime.
        // Otherwise the silhouette starts at half size, and RevealSilhouetteItem grows it back to
        // the target after waitTime. Both delays are scheduled on the scene's own object, where
        // ButtonPressedAt cancels them.
        if (willRevealColoredObj)
        {
            Anims.PerformAfterDelay(new Anims.Callback(this.RevealColoredItem), gameObject, waitTime);
        }
        else
        {
            itemSilhouetteSpr.transform.localScale /= 2F;
            Anims.PerformAfterDelay(new Anims.Callback(this.RevealSilhouetteItem), gameObject, waitTime);
        }


        //animation flash - darkness to light
        spriteScreenLid.alpha = 0f;
        // The screen lid and the silhouette fade in together over animsScreenLitDur.
        Anims.Perform(new Anims.FadeTo(animsScreenLitDur, 1f), spriteScreenLid);
        itemSilhouetteSpr.alpha = 0f;
        Anims.Perform(new Anims.FadeTo(animsScreenLitDur, 1f), itemSilhouetteSpr);
        #endregion


        EnableControlsAfterAnims();

        isTouchEnabled = true;

        // ******* To avoid the tiny light bulb prediction in the first level ***
        if (!firstLevelplayed)
        {
            // On top of the deactivation above, alpha is zeroed so that the lamps start dark.
            Anims.Cancel(lightLeft);
            lightLeft.alpha = 0f;

            Anims.Cancel(lightRight);
            lightRight.alpha = 0f;
        }

        return true;
    }



    private void RevealSilhouetteItem()
    {
        // Starts again from half the target, e.g. 0.3 for a target of 0.6, and grows to the target
        // with SineOut over animsScreenLitDur.
        itemSilhouetteSpr.transform.localScale = Vector3.one * (thisLvlTargetScale / 2f);

        Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(animsScreenLitDur, thisLvlTargetScale), Interpolation.type.SineOut),
            itemSilhouetteSpr);
    }

    private void RevealColoredItem()
    {
        // The colored item is shown at full alpha while the silhouette fades out over a fixed 2
        // seconds.
        itemColoredSpr.alpha = 1f;
        Anims.Perform(
            new Anims.Action[]
            {
                new Anims.ActionEase(new Anims.FadeTo(2f, 0f), Interpolation.type.SineOut),
            }
            , itemSilhouetteSpr);
    }


    /// <summary>
    /// Called by button in Anchored_Widgets
    /// </summary>
    /// <param name="obj"></param>
    public void OnTouchOff(GameObject obj)
    {
        if (isTouchEnabled && InteractionsAllowed)
        {
            // The tapped object is matched by reference. Its index i is what the event carries,
            // and it is the same index used for displayedNames and correctIndex.
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].gameObject == obj)
                {
                    ButtonPressedAt(i);

                    //! disable the button touch for player input with conncurrence of gameScene Interactions exclusion
                    buttons[i].DisableTouch();

                    ///! unpress all other hangers, so that when the new intro animation
                    /// begins, it doenst look bad - pressure loss
                    buttons[i].UnPress();

                    ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch(i);

                    //! triggers listener in RR_GameController - HandleSceneEvent(), which dispatches all
                    //  info to the ABrain, which will then request location values from Andy. RR_GameController
                    //  hooks up the values to a pooling widget called InputController, which will intuitively direct
                    //  the input. Much of the remaining input manipulations are ABrain style.
                    DispatchEvent(thisEvent);
                }
            }
        }
    }

    public void ButtonPressedAt(int index)
    {
        // The index isn't used, so every button gets the same feedback. Any fade on the colored
        // view is stopped so that the alpha set below sticks.
        Anims.Cancel(itemColoredSpr);

        if (!willRevealColoredObj)
        {
            // In the silhouette case the colored view still has the full target scale from
            // UpdateUI, so it takes the silhouette's current scale to appear at the same size.
            itemColoredSpr.transform.localScale = itemSilhouetteSpr.transform.localScale;
        }

        Anims.CancelAndFinish(gameObject);            // cancel scheduled timer

        itemColoredSpr.alpha = 1f;                    // light element results
        itemSilhouetteSpr.alpha = 0f;

        // The item and the screen lid fade out after the bulb's fade-in plus stay time, e.g. 0.2 +
        // 0.5 starts the fade at 0.7 seconds. That is the moment the lamp in DisplayCorrectTouchAt
        // or DisplayWrongTouchAt starts to fade.
        Anims.PerformAfterDelay(
            new Anims.FadeTo(animsBulbLightOutDur, 0f), //:::: fade out:::
            itemColoredSpr,
            (animsBulbLightInDur + animsBulbStayLitDur));

        Anims.PerformAfterDelay(
            new Anims.FadeTo(animsBulbLightOutDur, 0f), //:::: fade out:::
            spriteScreenLid,
            (animsBulbLightInDur + animsBulbStayLitDur));
    }
    #endregion

    #region real-time feedback
    protected override void ManageDelayedCorrectTouch(Dictionary<string, object> data)
    {
        object touchedObjectIndex;

        // A missing key leaves null, which Convert.ToInt32 turns into 0; the lamp methods don't
        // use the index.
        data.TryGetValue(kGameScene_TouchedObjIndex, out touchedObjectIndex);
        int i = Convert.ToInt32(touchedObjectIndex);

        DisplayCorrectTouchAt(i);
    }

    protected override void ManageDelayedWrongTouch(Dictionary<string, object> data)
    {
        object touchedObjectIndex;

        data.TryGetValue(kGameScene_TouchedObjIndex, out touchedObjectIndex);
        int i = Convert.ToInt32(touchedObjectIndex);

        DisplayWrongTouchAt(i);
    }

    private void DisplayWrongTouchAt(int ind)
    {
        // The left lamp signals a wrong answer. After the sequence it stays active at alpha 0
        // until UpdateUI hides it.
        lightLeft.gameObject.SetActive(true);
        lightLeft.alpha = 0f;

        Anims.Perform(new Anims.Action[]{
            new Anims.FadeTo(animsBulbLightInDur, 1f),     // bulbs blink - in
            new Anims.Delay(animsBulbStayLitDur),          // bulbs stay lit - after
            new Anims.FadeTo(animsBulbLightOutDur, 0f)     // bulbs blink - out
            },
            lightLeft);
    }

    private void DisplayCorrectTouchAt(int ind)
    {
        // The right lamp signals a correct answer, with the same fade-in, stay and fade-out
        // timing.
        lightRight.gameObject.SetActive(true);
        lightRight.alpha = 0f;

        Anims.Perform(new Anims.Action[]{
            new Anims.FadeTo(animsBulbLightInDur, 1f),     // bulbs blink - in
            new Anims.Delay(animsBulbStayLitDur),          // bulbs stay lit - after
            new Anims.FadeTo(animsBulbLightOutDur, 0f)     // bulbs blink - out
            },
            lightRight);
    }
    #endregion

    #region convenience helpers
    protected override void DoSimulateCorrectAnswer()
    {
        // The simulated answer runs the same press visuals as a real tap and then dispatches the
        // correct index. It is skipped while touch is off.
        if (isTouchEnabled && InteractionsAllowed)
        {
            ButtonPressedAt(correctIndex);
            ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch(correctIndex);
            DispatchEvent(thisEvent);
        }
    }

    protected override void DoSimulateWrongAnswer()
    {
        if (isTouchEnabled && InteractionsAllowed)
        {
            // For example, with 4 names and correctIndex 3, the wrong pick wraps to 0.
            int wrongIndex = ((correctIndex + 1) % displayedNames.Count);   // wrap around
            ButtonPressedAt(wrongIndex);

            ZENLALIA.Events.SingleTouch thisEvent = new ZENLALIA.Events.SingleTouch(wrongIndex);
            DispatchEvent(thisEvent);
        }
    }

    public override bool AnswerIsGradual { get { return false; } }
    #endregion

    private void OnDestroy()
    {
        // Releases the last loaded texture when the scene object is destroyed.
        ClearSprites();
    }
}
