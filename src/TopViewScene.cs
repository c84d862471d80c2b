/*
 * Draws a puzzle in which one disk stack is shown from the side and up to four stacks are shown
 * from above as buttons. The player taps the top view that matches the side profile, and the
 * answer is marked with edge lights and a coloured overlay. Initialize reads the tuning values and
 * InitUICustom builds a shared pool of hidden sprites. Each UpdateUI turns the level parameters
 * into per-stack lists, may slide the old layers out, and then calls BuildLevel, which takes
 * sprites from the front of the pool. Touch handlers dispatch the chosen stack index, and the
 * delayed correct or wrong handlers then take the next free pool sprites for the light effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZENLALIA;
public class TopViewScene : GameScene {
	
	/// <summary>
	/// Draw depth of the side-profile disks; the drop shadows and edge lights in ComposeLightEffect
	/// use this value plus 1 and plus 2 so that they draw above the disks.
	/// </summary>
	public int StackSideDepth = 13;
	
	public AudioClip SND_ID_TOP_VIEW_NEW_LEVEL_SLIDE;
	public AudioClip SND_ID_TOP_VIEW_STACK_PRESSED;
	
	
	private enum buttonPos {
		topLeft,
		botLeft,
		topRight,
		botRight
	}

	int maxStacks;
	int maxDisks;
	int maxColors;
	int maxStackedDiskWidth;
	int maxProfiledDiskWidth;
	List<float> diskSizes_factors;

	public UISprite[] buttons;
	public UISprite[] buttonShadows;
	public UITexture snapshootTexture;
	public Transform[] botAndMidLayer = new Transform[2];
	private Transform botLayerClone;


	public GameObject buttonBGtop,buttonBGbot;
	
	public Transform sideStackBot;
	public Transform sideStackTop;

	/// <summary>
	/// Number of sprites FillPool creates. One level needs one per side disk, two per visible
	/// top-view disk, and more for light effects, and BuildLevel indexes the pool without a bounds
	/// check.
	/// </summary>
	public int pooledSprites = 150;

	public UIAtlas diskAtlas;
	public UIAtlas side_diskAtlas;
	public UIAtlas edgeLightAtlas;
	public UIPanel panelCont;

	private List<UISprite> stackSide = new List<UISprite>(8);
	/// <summary>
	/// One stack per button, holding the disk and shadow sprites BuildLevel placed for it, so they
	/// can be scaled on hover and returned to the pool on the next build.
	/// </summary>
	private Stack<UISprite>[] stackButtons = new Stack<UISprite>[4];
	/// <summary>
	/// Light sprites made by ComposeLightEffect; ShowHighlight pops each one, which leaves this
	/// stack empty after every highlight.
	/// </summary>
	private Stack<UISprite> lightEffects = new Stack<UISprite>(15);

	public UISprite highlight, highlightDodge;

	private Rect profileFrameRect;

	private float gridLeft;
	private float gridRight;
	private float gridTop;
	private float gridBottom;

	private List<UISprite> poolSprites = new List<UISprite>(100);
	
	private int currentStacks ;

	private float animsIntervalsStartLevelAnim;
	private float animsHighlightFadeIn;

	public UISprite[] bordersTopBot = new UISprite[2];
	public UISprite[] bordersSides = new UISprite[2];
	
	private int spindles_center_offset;

	/// <summary>
	/// Reads tuning values from Vars and allocates the four per-button sprite stacks, which
	/// BuildLevel expects to exist before its first run.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize ();


		
		var maxStacksRange = Vars.i.GetRange("TopView_disk_sets");
		maxStacks = (int)maxStacksRange.max;
		
		var minDisksRange = Vars.i.GetRange("TopView_disks_per_set");
		maxDisks = (int)minDisksRange.min;
		diskSizes_factors = new List<float>(Vars.i.GetFloatArray("TopView_disk_sizes_factors"));
		
		maxColors = Vars.i.GetInt("TopView_available_colors");
		maxStackedDiskWidth = Vars.i.GetInt("TopView_max_disk_width_in_stack");
		maxProfiledDiskWidth = Vars.i.GetInt("TopView_max_disk_width");
		
		animsIntervalsStartLevelAnim = Vars.i.GetFloat("TopView_anims_intervals_level_transit_duration");
		animsHighlightFadeIn = Vars.i.GetFloat("TopView_anims_intervals_highlight_fadeIn");
		spindles_center_offset = Vars.i.GetInt("TopView_spindles_center_y");

		snapshotIndex = 0;
		for (int i = 0; i < 4; i++) {
			stackButtons[i] = new Stack<UISprite>(12);
		}
		
	}
	/// <summary>
	/// Runs before the first level: it needs panelCont and diskAtlas, and it clones the bottom
	/// layer once so SpecialLevelTransition can slide that copy out instead of cloning it every
	/// level.
	/// </summary>
	protected override void InitUICustom ()
	{
		profileFrameRect = Vars.i.GetRect("TopView_profile_frame_rect");
		FillPool();
		botLayerClone = NGUITools.AddChild (panelCont.gameObject, botAndMidLayer[0].gameObject).transform;
		botLayerClone.gameObject.SetActive (false);
	 
	}
	/// <summary>
	/// Converts the level parameters into diskStacks and the side-profile lists, plays the slide
	/// transition once a level has already been played, then rebuilds the sprites and re-enables
	/// input.
	/// </summary>
	public override bool UpdateUI (LevelParams lp)
	{
		gridLeft = profileFrameRect.xMin;
		gridBottom = profileFrameRect.yMin;
		gridTop = profileFrameRect.yMax;
		gridRight = profileFrameRect.xMax;

		// Each set is a pair of lists: element 0 holds the disk sizes, which become the stack
		// list, and element 1 holds the colours, which become the colour list.
		List<List<List<int>>> diskSets = ((TopViewLevelParams)lp).diskSets;
		correct = ((TopViewLevelParams)lp).correctInd;

		currentStacks = diskSets.Count;
		
		diskProfileWidths = new List<int> ();
		diskProfileColors = new List<int> ();
		
		diskStacks = new List<List<List<int>>>(20);
		
		// diskStack receives the colour list and the size list again on every pass, so index 0 is
		// always colours and index 1 is always sizes; BuildLevel reads only those two.
		for (int i=0; i<diskSets.Count; i++) {
			
			List<List<int>> stacksets = diskSets[i];
			List<int> profiles = stacksets[0];
			List<int> stacks = stacksets[1];
			List<List<int>> diskStack = new List<List<int>> (profiles.Count*2);
			List<int> stack = new List<int> (profiles.Count);
			List<int> color = new List<int> (stacks.Count);
			
			for (int j=0; j<profiles.Count; j++) {
				
				//add the stack
				stack.Add(profiles[j]);
				//add the color
				color.Add(stacks[j]);
				
				diskStack.Add(color);
				diskStack.Add(stack);
				
				// Only the stack at the correct index feeds the side profile, which is what makes
				// that stack the right answer.
				if (i == correct) {
					diskProfileWidths.Add(profiles[j]);
					diskProfileColors.Add(stacks[j]);
				}
			}
			diskStacks.Add (diskStack);
		}
		
		float pre = Time.realtimeSinceStartup;
		// The transition runs before BuildLevel so that the clone it makes of the mid layer still
		// shows the previous level's disks.
		if (firstLevelplayed) {
			SpecialLevelTransition();
		}

		BuildLevel ();
		EnableControlsAfterAnims();
		isTouchEnabled = true;
		
		snapshotIndex ++;
		return true;
	}

	/// <summary>
	/// Every sprite starts inactive under panelCont with the disk atlas and a bottom pivot;
	/// BuildLevel and ComposeLightEffect later overwrite the atlas, pivot and sprite name as
	/// needed.
	/// </summary>
	private void FillPool()
	{
		int x = 0;
		for (int i = 0; i < pooledSprites; i++) {
			UISprite sprite = new GameObject ("s" + x).AddComponent<UISprite> ();
			sprite.atlas = diskAtlas;
			sprite.pivot = UIWidget.Pivot.Bottom;
			sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			sprite.transform.parent = panelCont.transform;
			sprite.ParentHasChanged ();
			sprite.transform.localScale = Vector3.one;

			sprite.gameObject.SetActive (false);

			poolSprites.Add (sprite);
		}
	}
	
	/// <summary>
	/// Shows only the first currentStacks buttons and lays them out from button 2's x position.
	/// With 2 stacks, buttons 0 and 1 are centred at x 0; with 3, button 0 moves to the mirror of
	/// button 2 and button 1 is centred; with 4, both 0 and 1 take the mirrored x.
	/// </summary>
	void SetButtons ()
	{
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].gameObject.SetActive (i < currentStacks);
		}

		if (currentStacks == 2) {
			buttons [0].transform.localPosition = new Vector3 (0, buttons [0].transform.localPosition.y, buttons [0].transform.localPosition.z);
			buttons [1].transform.localPosition = new Vector3 (0, buttons [1].transform.localPosition.y, buttons [1].transform.localPosition.z);
			buttonBGtop.SetActive (true);
			buttonBGbot.SetActive(true);

		} else {
			buttons [0].transform.localPosition = new Vector3 (-buttons [2].transform.localPosition.x, buttons [0].transform.localPosition.y, buttons [0].transform.localPosition.z);
			buttonBGtop.SetActive(false);
			if (currentStacks == 3) {
				buttons [1].transform.localPosition = new Vector3 (0, buttons [1].transform.localPosition.y, buttons [1].transform.localPosition.z);
				buttonBGbot.SetActive(true);
			} else {
				buttons [1].transform.localPosition = new Vector3 (-buttons [2].transform.localPosition.x, buttons [1].transform.localPosition.y, buttons[1].transform.localPosition.z);
				buttonBGbot.SetActive(false);
			}
		}

	}
	
	/// <summary>
	/// Pool sprites are handed out in order from index 0, so after this method the used sprites are
	/// exactly 0 to index-1 and every later one is inactive. ComposeLightEffect relies on that
	/// layout.
	/// </summary>
	void BuildLevel ()
	{
		//recycle everything using .setActive false

		int index = 0;
		UISprite disk;
		// Returns the previous level's sprites to panelCont and hides them, so that none stay
		// parented to the mid layer.
		for (int i = 0; i < 4; i++) {
			while(stackButtons[i].Count>0)
			{
				UISprite _d = stackButtons[i].Pop();
				_d.gameObject.SetActive(false);
				_d.transform.parent = panelCont.transform;
			}
			stackButtons[i].Clear();
		}

		foreach (var item in stackSide) {
			item.gameObject.SetActive (false);
			item.transform.parent = panelCont.transform;
		}
		stackSide.Clear ();

		// Side disks use a bottom pivot, so each one sits on the previous: y grows by each scaled
		// height. For example, heights 20 and 30 put the disks at y0 and y0+20.
		float y = sideStackBot.localPosition.y;
		for (int i = 0; i <diskProfileWidths.Count; i++)
		{

			int profileSize = diskProfileWidths[i];
			int color = diskProfileColors[i];
			disk = poolSprites[index++];
			disk.atlas = side_diskAtlas;
			disk.alpha = 1f;
			if (!disk.gameObject.activeSelf)
				disk.gameObject.SetActive(true);
			disk.spriteName = "side/s_disk" + color + "_" + profileSize;
			disk.pivot = UIWidget.Pivot.Bottom;
			disk.MakePixelPerfect();
			// MakePixelPerfect sizes the sprite to the asset; dividing by the XHDPI multiplier
			// converts that to this screen's units.
			int dimension = (int)(disk.height / ResolutionHelper.GetSizeMultiplierFromXHDPI());
			disk.SetDimensions((int)(disk.width / ResolutionHelper.GetSizeMultiplierFromXHDPI()), dimension);
			disk.transform.parent = botAndMidLayer[1].transform;
			disk.transform.localPosition = new Vector3(0,y, 0);
			disk.depth= StackSideDepth;

			stackSide.Add(disk);
			
			y += dimension;
		}
	
		SetButtons ();

		// diskStacks is in button order, so stack i is drawn on button i and the index dispatched
		// by OnTouchOff names the same stack.
		for (int i = 0; i < currentStacks; i++) {

			var diskStack = diskStacks[i];

			var columns = diskStack[1];
			var rows = diskStack[0];

			// Depth rises with each sprite, so later disks, which sit higher, draw above earlier
			// ones, and each shadow draws above its own disk.
			var depth = buttons[i].depth + 1;

			int height = 0, width = 0;

			for (int j = 0; j < columns.Count; j++) {
				//last disk always needs to be displayed;
				var stackPos = columns[j];
				var disk_color = rows[j];

				// A disk is left out when any later disk in the list is at least as large, since
				// that disk covers it from above; the last disk is therefore always drawn. For
				// sizes [3,1,2], disk 0 and disk 2 are drawn and disk 1 is hidden by the 2.
				bool enabled = true;
				float size_factor = diskSizes_factors[stackPos];

				//cut if the sombody else blocks
				if (j<columns.Count - 1)
					for (int k = j+1; k < columns.Count; k++) {

						var next = columns[k];
						if (next >= stackPos){
							enabled = false;

						}
					}
				
				
				if (enabled){
					
					disk = poolSprites[index++];
					disk.atlas = diskAtlas;
					disk.alpha =1f;
					if (!disk.gameObject.activeSelf)
						disk.gameObject.SetActive(true);
					disk.pivot = UIWidget.Pivot.Center;
					disk.spriteName = "top/disk"+disk_color+"_"+stackPos;
					disk.MakePixelPerfect();

					Debug.Log("Current Factor: " + diskSizes_factors[stackPos]);
					Debug.Log("Current asset width/height: " + disk.height + " " + disk.width);
					// Only the coloured disk is scaled by the size factor; its shadow sprite below
					// keeps the asset size.
					height = (int)(size_factor *disk.height / ResolutionHelper.GetSizeMultiplierFromXHDPI());
					width = (int)(size_factor*disk.width / ResolutionHelper.GetSizeMultiplierFromXHDPI());
					disk.SetDimensions(width,height);
					disk.transform.parent = botAndMidLayer[1].transform;
					// Both the disk and its shadow are shifted left by (1 - factor) from the
					// button centre, so a factor of 1 leaves them centred.
					disk.transform.localPosition = buttons[i].transform.localPosition  - Vector3.right*(1f-size_factor);
					disk.depth = depth++;

					stackButtons[i].Push(disk);

					//register the shadow for this disk

					disk = poolSprites[index++];
					disk.atlas = diskAtlas;
					disk.alpha =1f;
					if (!disk.gameObject.activeSelf)
						disk.gameObject.SetActive(true);
					disk.pivot = UIWidget.Pivot.Center;
					disk.spriteName = "top/disk_"+ stackPos+"-shad";
					disk.MakePixelPerfect();
					height = (int)(disk.height / ResolutionHelper.GetSizeMultiplierFromXHDPI());
					width = (int)(disk.width / ResolutionHelper.GetSizeMultiplierFromXHDPI());
					disk.SetDimensions(width,height);
					disk.transform.parent = botAndMidLayer[1].transform;
					disk.transform.localPosition = buttons[i].transform.localPosition  - Vector3.right*(1f-size_factor);
					disk.depth = depth++;
					
					stackButtons[i].Push(disk);

				}
			}

		}
		//move the others to out of sight

		for (int i=index ; i < poolSprites.Count; i ++) {
			// Hides every pool sprite past the last one used, including light effects left from
			// the previous level.
			if (poolSprites[i].gameObject.activeSelf){
				 poolSprites[i].gameObject.SetActive(false);
				 poolSprites[i].transform.parent = panelCont.transform;
			}
		}
	}
	
	private void GetLevelSnapshot()
	{
		UICamera.mainCamera.gameObject.AddComponent<GetTexture>().SetCallback(SetLevelSnapshot,98);
	
	}
	
	private void SetLevelSnapshot(Texture2D tx)
	{
		snapshootTexture.mainTexture = tx;
		// The height subtracts the same 98 that GetLevelSnapshot passes to GetTexture.
		snapshootTexture.SetDimensions((int)ResolutionHelper.playableWidth, ((int)ResolutionHelper.playableHeight) - 98);
		
		snapshootTexture.alpha =1f;
	}
	
	/// <summary>
	/// Slides the old content off to the left by the playable width while the live layers come in
	/// from the right, over animsIntervalsStartLevelAnim seconds. Index 1 of botAndMidLayer is
	/// treated as the mid layer and every other index as the bottom layer.
	/// </summary>
	private void SpecialLevelTransition()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_TOP_VIEW_NEW_LEVEL_SLIDE);
		float xMax = ResolutionHelper.playableWidth;
		
		for (int i = 0; i < botAndMidLayer.Length; i++) {
			
			Transform group = botAndMidLayer [i];

			if (i == 1) {
				
				//clone the old top layer to visualize
				//make sure input is not functioning for this
				var pre = Time.realtimeSinceStartup;
				// The clone copies the mid layer with its old disks; its event triggers and 2D
				// colliders are disabled so it cannot receive taps while it slides out, and it is
				// destroyed when the slide ends.
				var t = NGUITools.AddChild (panelCont.gameObject, group.gameObject);
				var uievs = t.GetComponentsInChildren<UIEventTrigger>();
				foreach (var item in uievs) {
					item.enabled = false;
					item.GetComponent<Collider2D>().enabled = false;
				}
				Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(animsIntervalsStartLevelAnim, new Vector3(-xMax,t.transform.localPosition.y,t.transform.localPosition.z)),Interpolation.type.SineInOut), t);
				Object.Destroy(t, animsIntervalsStartLevelAnim);
				print ("OLD LEVEL CLONE TIME: " + (Time.realtimeSinceStartup - pre).ToString("F4"));

			} else {
				
				// The bottom layer reuses the single clone made in InitUICustom. Any running slide
				// is cancelled and the clone is reset to x 0, then it slides out and deactivates
				// itself.
				Anims.Cancel(botLayerClone.gameObject);
		
				botLayerClone.gameObject.SetActive(true);
				botLayerClone.transform.localPosition = new Vector3(0, botLayerClone.transform.localPosition.y, botLayerClone.transform.localPosition.z);
				
				Anims.Perform(new Anims.Action[] {
					new Anims.ActionEase(new Anims.MoveTo(animsIntervalsStartLevelAnim, new Vector3(-xMax,botLayerClone.transform.localPosition.y,botLayerClone.transform.localPosition.z)),Interpolation.type.SineInOut)
					,new Anims.SetActive(botLayerClone.gameObject, false)}, botLayerClone);

			}
			// The live layer starts one playable width to the right and eases to x 0; its y and z
			// come from this scene's own transform.
			group.transform.localPosition = new Vector3(xMax,transform.localPosition.y, transform.localPosition.z);
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(animsIntervalsStartLevelAnim, new Vector3(0,transform.localPosition.y, transform.localPosition.z)), Interpolation.type.SineInOut), group);
			
		}

		// Marks the required animations as unfinished and schedules them as finished when the
		// slide duration ends.
		SetNecessaryAnimsOverFalse();
		ScheduleNecessaryAnimsOverTrue(animsIntervalsStartLevelAnim);
	}

	
	protected override void ManageDelayedCorrectTouch (Dictionary<string, object> data)
	{
		object index;
		
		// If the key is absent, index stays null and Convert.ToInt32 turns that into 0.
		data.TryGetValue(GameScene.kGameScene_TouchedObjIndex, out index);
		
		DisplayCorrectTouchAt(System.Convert.ToInt32(index));
	}
	
	protected override void ManageDelayedWrongTouch (Dictionary<string, object> data)
	{
		object index;
		
		data.TryGetValue(GameScene.kGameScene_TouchedObjIndex, out index);
		
		DisplayWrongTouchAt(System.Convert.ToInt32(index));
	}

	private void DisplayWrongTouchAt(int index)
	{
		highlightCorrect = false;

		ComposeLightEffect ();

	}
	
	private void DisplayCorrectTouchAt(int index)
	{
		highlightCorrect = true;
		
		ComposeLightEffect ();
	}

	/// <summary>
	/// Builds edge lights and drop shadows for the side profile in the correct or wrong colour,
	/// using pool sprites after those BuildLevel used, then fades them in through ShowHighlight.
	/// </summary>
	void ComposeLightEffect ()
	{
		var suffix = highlightCorrect ? "right" : "wrong";

		// Finds the first inactive pool sprite. Because BuildLevel fills the pool from the front,
		// every sprite after it is also free for the consecutive poolIndex++ uses below.
		var poolIndex = -1;
		do {
			poolIndex++;
		}while(poolSprites[poolIndex].gameObject.activeSelf);

		//build light effects for stacked disks

		int pMax = -1;
		// Walks the side stack from top to bottom, so pMax holds the widest disk above the current
		// one.
		for (int i = stackSide.Count -1; i >= 0; i--) {
			var disk = stackSide[i];
			
			var profileSize = diskProfileWidths[i];
			var height = disk.height;
			var frameWidth = Vars.i.GetInt("TopView_profile_disk_shadow_width");
			
			bool enabled = true;
			int prev = profileSize;
			
			//cut if the sombody else blocks
			for (int j = i+1; j < diskProfileWidths.Count; j++) {
				
				// A side disk gets no shadow if any disk above it is at least as wide, or if the
				// disk below is at least as wide, or if its size is 0.
				var prof = diskProfileWidths[j];
				if (prof >= prev){
					enabled = false;
					prev = prof;
				}
			}
			
			//cut if bigger follows;
			if (i > 0){
				var nextProfile = diskProfileWidths[i-1];
				if (nextProfile >= profileSize)
				{
					enabled = false;
				}
			}

			if (profileSize == 0 && enabled)
				enabled = false;
			
			//left shadow;
			if (enabled && i != 0){
				
				// The shadow takes the width of the disk below and is centred on the boundary
				// between the two disks, because the disk's bottom pivot puts its position at that
				// edge.
				var w = stackSide[i-1].width;
				
				//left
				var shad = poolSprites[poolIndex++];
				lightEffects.Push(shad);
				shad.atlas = diskAtlas;
				shad.spriteName = "side/disc"+profileSize+"-dropshad";
				shad.depth = StackSideDepth + 1;
				shad.MakePixelPerfect(); 
				shad.SetDimensions(w ,(int)((float)(shad.height / ResolutionHelper.GetSizeMultiplierFromXHDPI()/2f)));
				shad.gameObject.SetActive(true);
				shad.pivot = UIWidget.Pivot.Center;
				shad.transform.localPosition = disk.transform.localPosition - Vector3.up*(height/2f);
				shad.alpha = 0.7f;
				
			}
			
			//add light source effect
			
			//the first bigger
			if (profileSize > pMax){
				// A light goes on top of each disk wider than every disk above it, since those are
				// the top edges that show. For widths [4,2,3,1] from bottom to top, the disks of
				// width 1, 3 and 4 get lights and the disk of width 2 does not.
				pMax = profileSize;
				
				var light = poolSprites[poolIndex++];
				lightEffects.Push(light);
				light.atlas = edgeLightAtlas;
				light.alpha = 1f;
				light.depth = StackSideDepth + 2;
				light.spriteName = suffix+"-light-disc"+profileSize;
				light.pivot = UIWidget.Pivot.Center;
				light.transform.localPosition = disk.transform.localPosition +Vector3.up* height;
				light.MakePixelPerfect();
				light.SetDimensions ((int)(light.width / ResolutionHelper.GetSizeMultiplierFromXHDPI()),(int)(light.height / ResolutionHelper.GetSizeMultiplierFromXHDPI()));
				light.gameObject.SetActive(true);
				
			}
			
			
		}
			
		//show highligts
		ShowHighlight ();
	}


	/// <summary>
	/// Fades each queued light from 0 to the alpha it was given, then fades in the overlay, holds
	/// it for manageTouchDelay plus the fade time, and hides it.
	/// </summary>
	void ShowHighlight ()
	{
		SetNecessaryAnimsOverFalse ();
		while (lightEffects.Count>0) {
			var anim = lightEffects.Pop();
			
			Anims.Cancel(anim);
			
			// Stores the alpha set by ComposeLightEffect (0.7 for shadows, 1 for lights) so that
			// it can be the fade target.
			var a = anim.alpha;
			anim.alpha = 0f;
			
			Anims.Perform(new Anims.FadeTo(animsHighlightFadeIn, a), anim);
		}
		
		highlight.spriteName = (highlightCorrect ? "right" :"wrong" )+ "-light-clrovrl";
		highlightDodge.spriteName = (highlightCorrect ? "right" :"wrong" )+ "-light-clr-dodge";
		//fade it in
		highlight.alpha = 0f;
		highlight.gameObject.SetActive(true);
		Anims.Perform(new Anims.Action[]{new Anims.FadeTo(animsHighlightFadeIn, 1f)
			,new Anims.Delay(manageTouchDelay+animsHighlightFadeIn)
			,new Anims.SetActive(highlight.gameObject, false )}, highlight);
		
		ScheduleNecessaryAnimsOverTrue(animsHighlightFadeIn);
	}
	
	/// <summary>
	/// Returns -1 when the object is not one of the buttons; the hover and touch handlers use the
	/// result directly as an array index or event index.
	/// </summary>
	int GetButtonIndex (GameObject button)
	{
		
		for (int i = 0; i < buttons.Length; i++) {
			if (button == buttons [i].gameObject)
				return i;	
		}
		return -1;
	}
	
	/// <summary>
	/// Scales every sprite on button _index, both disks and shadows, so the whole stack looks
	/// pressed.
	/// </summary>
	void SetPlatesScale (int _index, Vector3 _scale)
	{
		
		UISprite[] _dd = stackButtons[_index].ToArray();
		for (int i = 0; i < _dd.Length; i++) {
			
			_dd [i].transform.localScale = _scale;
		}
	}
	
	public void OnHoverIn (GameObject button)
	{
		if (isTouchEnabled && InteractionsAllowed) {
			
			//play the sheets under
			int buttonPos = GetButtonIndex (button);
			buttonShadows [buttonPos].gameObject.SetActive (true);
			SetPlatesScale (buttonPos, new Vector3 (0.98f, 0.98f, 0.98f));
		} else {
			// When input is blocked, a hover is turned into a hover-out so that no button stays in
			// its pressed look.
			OnHoverOut(button);
		}
	}
	
	public void OnHoverOut (GameObject button)
	{
		int buttonPos = GetButtonIndex (button);
		buttonShadows [buttonPos].gameObject.SetActive (false);
		SetPlatesScale (buttonPos, Vector3.one);
	}
	
	public void OnTouchOff (GameObject button)
	{
		if (isTouchEnabled && InteractionsAllowed) {
			SoundManager.instance.PlaySoundOnce(SND_ID_TOP_VIEW_STACK_PRESSED);
			// The dispatched index is the button position, which matches the stack order in
			// diskStacks and the correct index.
			DispatchEvent (new ZENLALIA.Events.SingleTouch (GetButtonIndex (button)));
		}
	}


	protected override void ResetUI ()
	{
		// On a restart the slide plays again; BuildLevel is not run here, so the same sprites are
		// what slide in.
		if (restarted) {
			SpecialLevelTransition();

		} 

	}
	
	protected override void DoSimulateCorrectAnswer ()
	{
		DispatchEvent (new ZENLALIA.Events.SingleTouch (correct));
	}
	
	protected override void DoSimulateWrongAnswer ()
	{
		// Chooses the next stack, wrapping around: with 3 stacks and correct 2 it picks 0.
		int index = (correct + 1) % diskStacks.Count; 
		DispatchEvent (new ZENLALIA.Events.SingleTouch (index));
	}



	public override bool AnswerIsGradual {
		get {
			return false;
		}
	}

	/// <summary>
	/// Widths and colours of the correct stack's disks in list order, from bottom to top of the
	/// side view; ComposeLightEffect indexes these in parallel with stackSide.
	/// </summary>
	List<int> diskProfileWidths;
	List<int> diskProfileColors;
	
	/// <summary>
	/// For each stack, element 0 is its colour list and element 1 its size list.
	/// </summary>
	List<List<List<int>>> diskStacks;
	bool highlightCorrect;
	/// <summary>
	/// Index of the stack whose disks make up the side profile.
	/// </summary>
	int correct;
}
