/*
 * Runs one wheel-of-colors round: the wheel slices are tinted with the level's original sequence,
 * and each answer button shows a candidate sequence as a row of segment sprites. Initialize reads
 * the tunables, InitUICustom builds the panels and wires the colliders, and the first UpdateUI
 * fills everything and schedules OpenAperture. OpenAperture animates the apertures out and enables
 * the buttons; OnApertureOpened then starts rotation and touch. A touch dispatches CorrectAnswer
 * or WrongAnswer, and ShowLight leads to CloseAperture, whose OnApertureClosed refills from lp and
 * reopens. The methods share the state held in lp, isWheelRotating, firstTime and answerIndex.
 */
using ZENLALIA.Wrappers;
using ZENLALIA.Model.Events;
using System;
using System.Text;
using UnityEngine;
using ZENLALIA;

public class WheelOfColorsScene : GameScene
{
    /// <summary>
    /// A string sound key passed to PlaySoundOnce when the apertures open and when they close,
    /// unlike the AudioClip fields below.
    /// </summary>
    private const string SND_WHEELOFCOLORS_APERTURE = "SND_WHEELOFCOLORS_APERTURE";

    // Public parameter(s):
    public GameObject segPrefab;
    /// <summary>
    /// segPanels, colliders and segPanelParents are parallel arrays indexed by answer slot.
    /// SetupColliderEvents and the Enable/DisableButton methods pair them by index, so element i of
    /// each must belong to the same button.
    /// </summary>
    public GameObject[] segPanels;
    public BoxCollider2D[] colliders;
    public GameObject[] segPanelParents;
    public GameObject[] buttonLayers;
    /// <summary>
    /// One container per wheel slice. UpdateSlices reads colorSeq.Colors[i] for container i, so the
    /// sequence needs at least as many colors as there are containers.
    /// </summary>
    public GameObject[] sliceContainers;
    public GameObject slicesObject;
    public GameObject light;
    
    /// <summary>
    /// Horizontal step between segment sprites in a panel; together with numSegments it is read
    /// from Vars in Initialize.
    /// </summary>
    private float segmentWidth;
    private int numSegments;

    public GameObject[] apertures;
    /// <summary>
    /// Open pose for each aperture, indexed like apertures. Closing moves an aperture to the origin
    /// and rotates it back by the same angle.
    /// </summary>
    public Vector3[] apertPositions;
    /// <summary>
    /// Serves as the duration of the aperture open and close animations and of the button fades.
    /// </summary>
    private float apertCloseTime;
    private float delayTillNextLevel;
    private float delayTillApertOpen;
    private Interpolation.type apertureCloseEase;
    private Interpolation.type apertureOpenEase;    
    public float[] apertRotations;

    public WheelOfColorsLevelParams lp;
    private Color[] colors;

    public AudioClip SND_ID_WHEEL_OF_COLORS_BTN_PRESSED;
    public AudioClip SND_ID_WHEEL_OF_COLORS_BTN_ENABLED;
    public AudioClip SND_ID_WHEEL_OF_COLORS_BTN_DISABLED;

    /// <summary>
    /// Slot last touched or hovered; stays -1 until the first interaction.
    /// </summary>
    private int answerIndex = -1;
    /// <summary>
    /// Gates the initial fill in UpdateUI. ResetUI sets it back so the next UpdateUI repopulates
    /// the scene.
    /// </summary>
    private bool firstTime = true;
    /// <summary>
    /// The scene's own rotation flag, separate from lp.isWheelRotating. It takes lp's value only
    /// once the aperture has opened, and it is cleared on an answer or a reset.
    /// </summary>
    private bool isWheelRotating; 

    void Update()
    {
        if (isWheelRotating)
        {
            // Degrees per frame are direction * speed * deltaTime. For example, direction -1,
            // speed 30 and a 0.02 s frame give -0.6 degrees about z.
            slicesObject.transform.Rotate(0, 0, lp.wheelRotationDirection * lp.wheelRotationSpeed * Time.deltaTime);
        }
    }

    public override void Initialize()
    {
	    base.Initialize();        

        segmentWidth = Vars.i.GetFloat("WheelOfColors_segment_width");
        numSegments = Vars.i.GetInt("WheelOfColors_number_segments");
        apertCloseTime = Vars.i.GetFloat("WheelOfColors_aperture_closing_time");
        delayTillNextLevel = Vars.i.GetFloat("WheelOfColors_delay_till_next_level");
        delayTillApertOpen = Vars.i.GetFloat("WheelOfColors_delay_till_aperture_opening");
        // Enum.Parse throws if the stored ease name is not an Interpolation.type member.
        apertureCloseEase = (Interpolation.type)Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("WheelOfColors_aperture_close_ease"));
        apertureOpenEase = (Interpolation.type)Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("WheelOfColors_aperture_open_ease"));
  	  
        // Palette indexed by (int)ColorType in UpdateSlices, so a ColorType value above 7 would
        // fall outside the array.
        colors = new Color[8];
        colors[0] = new Color(237.0f/255.0f, 224.0f/255.0f, 195.0f/255.0f, 1);
        colors[1] = new Color(27.0f/255.0f, 51.0f/255.0f, 114.0f/255.0f, 1); 
        colors[2] = new Color(41.0f/255.0f, 23.0f/255.0f, 15.0f/255.0f, 1);
        colors[3] = new Color(123.0f/255.0f, 18.0f/255.0f, 13.0f/255.0f, 1);
        colors[4] = new Color(37.0f/255.0f, 105.0f/255.0f, 45.0f/255.0f, 1);
        colors[5] = new Color(184.0f/255.0f, 84.0f/255.0f, 30.0f/255.0f, 1);
        colors[6] = new Color(243.0f/255.0f, 173.0f/255.0f, 37.0f/255.0f, 1);
        colors[7] = new Color(80.0f/255.0f, 155.0f/255.0f, 186.0f/255.0f, 1);
    }

    protected override void InitUICustom() 
    {
        // Touch is disabled before the panels are built and wired, so nothing responds until
        // OnApertureOpened enables it.
        DisableTouch();                
	  	BuildSegPanels();
        SetupColliderEvents();        
        ResetLight();

        SetSlicesByResolution();	  
    }

    public override Boolean UpdateUI(LevelParams parameters)
    {
        // The cast throws if a different LevelParams subtype is passed in.
        lp = (WheelOfColorsLevelParams) parameters;
        
        // Only the first call after a reset populates the scene and opens it. Later rounds are
        // refilled by OnApertureClosed through the ShowLight and CloseAperture cycle.
        if (firstTime)
        {
            firstTime = false;
            this.UpdateSlices(lp.originalColorSequence);
            this.UpdateSegPanels(lp);
            this.ResetLight();
            this.ResetWheelRotation();
			this.CallFunc(OpenAperture, delayTillApertOpen);
        }

        ScheduleNecessaryAnimsOverTrue(apertCloseTime);

        return true;
        
    }

    /// <summary>
    /// Every container except the last gets the large segment texture, and the last gets the small
    /// one. Both come from the folder ResolutionHelper picks for the current resolution.
    /// </summary>
    private void SetSlicesByResolution()
    {
        Texture largeSeg = Resources.Load(ResolutionHelper.GetTextureResolutionFolder() + "/MiniGames/WheelOfColors/doughnut_segment_large") as Texture;
        Texture smallSeg = Resources.Load(ResolutionHelper.GetTextureResolutionFolder() + "/MiniGames/WheelOfColors/doughnut_segment_small") as Texture;

        for (int i = 0; i < sliceContainers.Length - 1; i++)
        {
            sliceContainers[i].SetActive(true);
            UITexture texture = sliceContainers[i].transform.GetChild(0).GetComponent<UITexture>();            
            texture.mainTexture = largeSeg;
        }

        UITexture bigSliceTexture = sliceContainers[sliceContainers.Length - 1].transform.GetChild(0).GetComponent<UITexture>();
        bigSliceTexture.mainTexture = smallSeg;               
    }

    /// <summary>
    /// Each collider gets a UIEventTrigger with three delegates bound by method name, each passing
    /// that slot's panel and parent. Touch-off answers, while hover in and out only toggle the
    /// pressed look. Colliders start disabled until EnableButton turns them on.
    /// </summary>
    private void SetupColliderEvents()
	{
        UIEventTrigger eventTrigger;
        EventDelegate eventDel;

        for (int i = 0; i < colliders.Length; i++)
        {
            BoxCollider2D col = colliders[i];
            eventTrigger = col.gameObject.AddComponent<UIEventTrigger>();

            // The name is resolved at runtime, so it must match a public method taking two
            // GameObject parameters.
            eventDel = new EventDelegate(this, "OnAnswerTouched");
            eventDel.parameters[0] = new EventDelegate.Parameter(segPanels[i]);
            eventDel.parameters[1] = new EventDelegate.Parameter(segPanelParents[i]);
            eventTrigger.onTouchOff.Add(eventDel);

            eventDel = new EventDelegate(this, "OnAnswerHoverIn");
            eventDel.parameters[0] = new EventDelegate.Parameter(segPanels[i]);
            eventDel.parameters[1] = new EventDelegate.Parameter(segPanelParents[i]);
            eventTrigger.onHoverOver.Add(eventDel);

            eventDel = new EventDelegate(this, "OnAnswerHoverOut");
            eventDel.parameters[0] = new EventDelegate.Parameter(segPanels[i]);
            eventDel.parameters[1] = new EventDelegate.Parameter(segPanelParents[i]);
            eventTrigger.onHoverOut.Add(eventDel);   

            col.enabled = false;
        }        
	}

    /// <summary>
    /// Adds numSegments sprites, sprite k at x = -209 + k * segmentWidth; with a width of 60, k = 3
    /// lands at -29. The parent is shrunk to 0.97 and hidden so that EnableButton can fade and
    /// scale it in.
    /// </summary>
    private void BuildSegPanel(Int32 index)
    {
        GameObject panel = segPanels[index].gameObject;

        for (int k = 0; k < numSegments; k++)
        {
            UISprite segment = NGUITools.AddChild(panel, segPrefab).GetComponent<UISprite>();

            float segXOffset = k * segmentWidth;
			Vector3 segLocalPos = segment.transform.localPosition;
			segLocalPos.x = -209.0f + segXOffset;
			segment.transform.localPosition = segLocalPos;

            segment.spriteName = "1";
        }

        segPanelParents[index].transform.localScale = new Vector3(0.97f, 0.97f, 1f);
        Vector3 segPanelParentLocalPos = segPanelParents[index].transform.localPosition;
        segPanelParentLocalPos.y -= 11.0f;
        
        segPanelParents[index].GetComponent<UIPanel>().alpha = 0;
        
    }

    /// <summary>
    /// Sprite names are the color index plus one, so ColorType 0 shows sprite "1". Child k must
    /// exist, so segments.Length must not exceed numSegments. The button sprite is also put back to
    /// its normal look.
    /// </summary>
    private void UpdateSegPanel(Int32 index, ColorType[] segments)
    {
        GameObject panelObject = segPanels[index].gameObject;
        
        for (int k = 0; k < segments.Length; k++)
        {
        	int segIndex = (int)segments[k] + 1;
			UISprite seg = panelObject.transform.GetChild(k).GetComponent<UISprite>();
			seg.spriteName = segIndex.ToString() + string.Empty;
        }
		
		UISprite button = segPanelParents[index].transform.GetChild(0).GetComponent<UISprite>();
		button.spriteName = "button-normal";        
    }

    private void BuildSegPanels()
    {
        for (int i = 0; i < segPanels.Length; i++)
        {
            BuildSegPanel(i);
        }
    }

    /// <summary>
    /// The correct sequence goes into the rightIndex slot and wrong[i] into slot wrongIndices[i],
    /// so wrong needs at least as many entries as wrongIndices.
    /// </summary>
    private void UpdateSegPanels(WheelOfColorsLevelParams lp)
    {
        this.UpdateSegPanel(lp.rightIndex, lp.correct.Colors);
        
        for (int i = 0; i < lp.wrongIndices.Count; i++)
        {
            int wrongIndex = lp.wrongIndices[i];
            this.UpdateSegPanel(wrongIndex, lp.wrong[i].Colors);
        }
    }

    /// <summary>
    /// Matches panels by instance ID. An unknown panel returns 0, which cannot be told apart from
    /// slot 0.
    /// </summary>
    private int GetSegPanelIndex(GameObject segPanel)
    {
        for (int i = 0; i < segPanels.Length; i++)
        {
            if (segPanels[i].GetInstanceID() == segPanel.GetInstanceID())
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Tints the slice textures, while SetSlicesByResolution swaps them.
    /// </summary>
    private void UpdateSlices(ColorSequence colorSeq)
    {
        for (int i = 0; i < sliceContainers.Length; i++)
        {
            sliceContainers[i].SetActive(true);
            UITexture texture = sliceContainers[i].transform.GetChild(0).GetComponent<UITexture>();
            texture.color = colors[(int)colorSeq.Colors[i]];                       
        }
    }

    private void EnableColliders()
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = true;
		}
	}

	private void DisableColliders()
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			colliders[i].enabled = false;
		}
	}

    /// <summary>
    /// Disables touch before dispatching, so a second touch cannot answer the same round again. It
    /// also stops the wheel and compares the slot with rightIndex.
    /// </summary>
    public void OnAnswerTouched(GameObject segPanel, GameObject segPanelParent)
    {
        if (InteractionsAllowed == true && isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_WHEEL_OF_COLORS_BTN_PRESSED);

            DisableTouch();

            answerIndex = GetSegPanelIndex(segPanel);

            ShowButtonPressed(segPanelParent);
            isWheelRotating = false;

            if (lp.rightIndex == answerIndex)
            {
                DispatchEvent(new CorrectAnswer(answerIndex));
            }
            else
            {
                DispatchEvent(new WrongAnswer(answerIndex));
            }
        }
    }

    /// <summary>
    /// Changes only the button look and plays a sound; it neither records an answer nor locks
    /// input.
    /// </summary>
    public void OnAnswerPress(GameObject segPanel, GameObject segPanelParent)
    {
        if (InteractionsAllowed == true && isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_WHEEL_OF_COLORS_BTN_PRESSED);

            ShowButtonPressed(segPanelParent);            
        }
    }

    /// <summary>
    /// Follows OnAnswerTouched but plays no sound and restores the normal button look.
    /// </summary>
    public void OnAnswerRelease(GameObject segPanel, GameObject segPanelParent)
    {
        if (InteractionsAllowed == true && isTouchEnabled)
        {            
            DisableTouch();

            answerIndex = GetSegPanelIndex(segPanel);

            ShowButtonNormal(segPanelParent);
            isWheelRotating = false;

            if (lp.rightIndex == answerIndex)
            {
                DispatchEvent(new CorrectAnswer(answerIndex));
            }
            else
            {
                DispatchEvent(new WrongAnswer(answerIndex));
            }
        }
    }

    /// <summary>
    /// Records the hovered slot in answerIndex without answering.
    /// </summary>
    public void OnAnswerHoverIn(GameObject segPanel, GameObject segPanelParent)
    {
        if (InteractionsAllowed == true && isTouchEnabled)
        {            
            answerIndex = GetSegPanelIndex(segPanel);                    

            ShowButtonPressed(segPanelParent);
        }
    }

    public void OnAnswerHoverOut(GameObject segPanel, GameObject segPanelParent)
    {
        if (InteractionsAllowed == true && isTouchEnabled)
        {                                            
            answerIndex = GetSegPanelIndex(segPanel);

            ShowButtonNormal(segPanelParent);
        }
    }        

    /// <summary>
    /// Uses the right slot, or the first wrong slot when one exists. If right is false and
    /// wrongIndices is empty, the right slot is chosen but WrongAnswer is still dispatched. Button
    /// sprites are left unchanged.
    /// </summary>
    public void SimulateAnswer(Boolean right)
    {
        SoundManager.instance.PlaySoundOnce(SND_ID_WHEEL_OF_COLORS_BTN_PRESSED);
        DisableTouch();

        int segIndex = lp.rightIndex;
        if (!right && lp.wrongIndices != null && lp.wrongIndices.Count > 0)
        {
            segIndex = lp.wrongIndices[0];
        }
        
        GameObject panel = segPanels[segIndex];
        GameObject panelParent = segPanelParents[segIndex];
        
        answerIndex = GetSegPanelIndex(panel);

        isWheelRotating = false;

        if (right)
        {
            DispatchEvent(new CorrectAnswer(segIndex));
        }
        else
        {
            DispatchEvent(new WrongAnswer(segIndex));
        }            
    }

    /// <summary>
    /// Child 0 of light is the background and child 1 the screen. CloseAperture is scheduled after
    /// the same delay as the fade, so closing starts as the fade ends.
    /// </summary>
    public void ShowLight(Boolean right)
    {
        Transform child = light.transform;
        UISprite background = child.GetChild(0).GetComponent<UISprite>();
        background.spriteName = right ? "light-right-normal" : "light-wrong-normal";

        UISprite screen = child.GetChild(1).GetComponent<UISprite>();
        screen.spriteName = right ? "light-right-screen" : "light-wrong-screen";

        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(delayTillNextLevel, 1f), Interpolation.type.QuadOut), background.gameObject);
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(delayTillNextLevel, 1f), Interpolation.type.QuadOut), screen.gameObject);

        CallFunc(CloseAperture, delayTillNextLevel);
    }

	/// <summary>
	/// Moves every aperture to the origin and rotates it by minus its open angle, which undoes
	/// OpenAperture. It then disables slots 0 to 3, and OnApertureClosed runs after apertCloseTime.
	/// </summary>
	public void CloseAperture()
	{
        Vector3 endPos = new Vector3(0.0f, 0.0f, 0.0f);

		for (int i = 0; i < apertures.Length; i++)
		{			
			float apertureLocalRotation = apertRotations[i];
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(apertCloseTime, endPos), apertureCloseEase), apertures[i]);
			Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(apertCloseTime, -apertureLocalRotation), apertureCloseEase), apertures[i]);
		}
        
        DisableButtons(4);
		
		SoundManager.instance.PlaySoundOnce(SND_WHEELOFCOLORS_APERTURE);

        CallFunc(OnApertureClosed, apertCloseTime);
	}

    public void OpenAperture()
	{
		for (int i = 0; i < apertures.Length; i++)
		{            			
			// z is forced to zero; only x and y of the stored position are used.
			Vector3 endPos = new Vector3(apertPositions[i].x, apertPositions[i].y, 0.0f);
            float apertureLocalRotation = apertRotations[i];
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(apertCloseTime, endPos), apertureOpenEase), apertures[i]);
            // RotateBy adds to the current angle, so opening twice without a close in between
            // would add the angle twice.
            Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(apertCloseTime, apertureLocalRotation), apertureOpenEase), apertures[i]);
        }

        // Passes the number of wrong slots plus one.
        EnableButtons(lp.wrongIndices.Count + 1);

        SoundManager.instance.PlaySoundOnce(SND_WHEELOFCOLORS_APERTURE);		

        CallFunc(OnApertureOpened, apertCloseTime);
	}

    /// <summary>
    /// Refills the wheel and buttons from the current lp while the apertures are shut. It also
    /// clears the lights, zeroes the rotation, and reopens after delayTillApertOpen, which closes
    /// the round loop.
    /// </summary>
    private void OnApertureClosed()
    {
        this.UpdateSlices(lp.originalColorSequence);
        this.UpdateSegPanels(lp);
        this.ResetLight();
        this.ResetWheelRotation();
        this.CallFunc(OpenAperture, delayTillApertOpen);        
    }

    private void OnApertureOpened()
    {
        // Rotation and touch start only after the opening animation has had apertCloseTime to
        // finish.
        this.isWheelRotating = lp.isWheelRotating;
        this.EnableTouch();
    }

    private void ResetWheelRotation()
	{
        isWheelRotating = false;
		// Sets the absolute rotation, so each round's spin starts from zero degrees.
		slicesObject.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

    private void ResetLight()
    {
        Transform child = light.transform;
        for (int i = 0; i < child.childCount; i++)
        {           
            UISprite spriteToReset = child.GetChild(i).GetComponent<UISprite>();
            // Hides each light child; ShowLight fades them back in.
            spriteToReset.alpha = 0;
        }
    }

    private void DisableButton(int index)
    {
        SoundManager.instance.PlaySoundOnce(SND_ID_WHEEL_OF_COLORS_BTN_DISABLED);

        Vector3 segPanelParentLocalPos = segPanelParents[index].transform.localPosition;
        segPanelParentLocalPos.y -= 11.0f;

        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(apertCloseTime, 0), Interpolation.type.QuadOut), segPanelParents[index]);
        Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(apertCloseTime, 0.97f), Interpolation.type.QuadOut), segPanelParents[index]);        

        // The collider turns off at once, so the button cannot be hit while it fades out.
        colliders[index].enabled = false;
    }

	private void DisableButtons(int number)
	{		
		for (int i = 0; i < number; i++)
		{
            DisableButton(i);            
		}
	}

    private void EnableButton(int index)
    {
        SoundManager.instance.PlaySoundOnce(SND_ID_WHEEL_OF_COLORS_BTN_ENABLED);

        Vector3 segPanelParentLocalPos = segPanelParents[index].transform.localPosition;
        segPanelParentLocalPos.y += 11.0f;        
        
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(apertCloseTime, 1.0f), Interpolation.type.QuadIn), segPanelParents[index]);
        Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(apertCloseTime, 1.0f), Interpolation.type.QuadIn), segPanelParents[index]);
                

        colliders[index].enabled = true;        
    }

	/// <summary>
	/// Enables slots 0 to number-1 and then rightIndex once more. With three wrong indices, number
	/// is 4, so slots 0 to 3 are enabled and rightIndex's sound and fade are started again.
	/// </summary>
	private void EnableButtons(int number)
	{				
		for (int i = 0; i < number; i++)
		{
			this.EnableButton(i);
		}

        this.EnableButton(lp.rightIndex);                
	}

    private void ShowButtonPressed(GameObject segPanelParent)
    {
        UISprite button = segPanelParent.transform.GetChild(0).GetComponent<UISprite>();
        button.spriteName = "button-pressed";
    }

    private void ShowButtonNormal(GameObject segPanelParent)
    {
        UISprite button = segPanelParent.transform.GetChild(0).GetComponent<UISprite>();
        button.spriteName = "button-normal";
    }

    /// <summary>
    /// Snaps the apertures closed without animation, hides the lights and the first four buttons,
    /// and sets firstTime so the next UpdateUI repopulates the scene. It needs at least four
    /// colliders and panel parents.
    /// </summary>
    protected override void ResetUI()
	{		
		Vector3 apertureLocalPos = new Vector3(0.0f, 0.0f, 0.0f);

		for (int i = 0; i < apertures.Length; i++)
		{
            apertures[i].transform.localPosition = apertureLocalPos;
            apertures[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        this.ResetLight();

        for (int i = 0; i < 4; i++)
		{
            colliders[i].enabled = false;

            Vector3 segPanelParentLocalPos = segPanelParents[i].transform.localPosition;
            segPanelParentLocalPos.y -= 11.0f;

            segPanelParents[i].GetComponent<UIPanel>().alpha = 0.0f;
            segPanelParents[i].GetComponent<UIPanel>().transform.localScale = new Vector3(0.97f, 0.97f, 1f);
        }

        this.firstTime = true;
	}
    
	/// <summary>
	/// Only stops rotation; touch state is left as it is.
	/// </summary>
	public void OnInsaneRoundWrong()
	{
		isWheelRotating = false;
	}
	
	public void OnBeforeInsane()
	{
		ResetUI();
	}

    protected override void DoSimulateCorrectAnswer()
    {
        // Unlike SimulateAnswer, this plays no sound, does not lock touch and does not stop the
        // wheel.
        DispatchEvent(new CorrectAnswer(lp.rightIndex));
    }

    protected override void DoSimulateWrongAnswer()
    {
        // Requires wrongIndices to have at least one entry.
        DispatchEvent(new WrongAnswer(lp.wrongIndices[0]));
    }

    public override Boolean AnswerIsGradual
    {
        get
        {
            return false;
        }
    }
}
