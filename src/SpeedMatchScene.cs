/*
 * Runs a timed matching level in which windows open and close on random timers, each showing one
 * item from the level. A target panel shows the item to match, either as an image or as text.
 * InitUICustom creates the window buttons from config, UpdateUI loads the level's parameters and
 * resets the per-window arrays, and BuildLevel closes every window, seeds its open timer and
 * starts the Update loop. itemUsedInWindow, secondsToOpenWindow and secondsToCloseWindow share a
 * window index and together hold each window's state. Taps dispatch item indices as events, and
 * the Display*At methods mark items found and reset their windows' close timers.
 */
using UnityEngine;
using System.Collections.Generic;
using ZENLALIA.Model;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA.Utils;
using ZENLALIA;

public class SpeedMatchScene : GameScene {
	
	public SpeedMatchButton buttonPrefab; // We must add the different windows to the scene
	/// <summary>
	/// Sized to buttonPositions in InitUICustom, but only the first totalWindows slots get a
	/// button; the rest stay null.
	/// </summary>
	private SpeedMatchButton[] windows;
	
	public UITexture panelSprite; // Only one target for the different windows.
	public UILabel panelLabel;
	public UISprite panelGlow;
	public UIWidget panelShown;
	
	public UIPanel windowsParent;
		
	public AudioClip SND_ID_SPEEDMATCH_NEW_OBJECT;
	public AudioClip SND_ID_FAST_TAP_STREAK;
	
	private Size2D winSize;

	private Rect targetFrameRect;
	
	public List<Item> correctItems;
	/// <summary>
	/// Index space for itemUsedInWindow, foundItems and every dispatched touch event.
	/// </summary>
	public List<Item> allItems;
	
	private string targetItemText;
	
	private float itemHitDur;
	private float itemReCenterDur;
	
	private float rotateItems;
	
	/// <summary>
	/// Counts wrong items opened since the last correct one; OpenWindow uses it to hold back
	/// further wrong items.
	/// </summary>
	private int wrongItemsSelectedInArow;
	private bool allowInvert;
	
	private int showSilhouettesChance;
	
	//Windows positions
	public Vector2[] buttonPositions = new Vector2[6];
	//Seconds to openwindow,see Update
	private float[] secondsToOpenWindow;
	/// <summary>
	/// Countdown to closing. It is -1 after CloseWindow and 0 after BuildLevel, so it only runs
	/// while the window shows an item.
	/// </summary>
	private float[] secondsToCloseWindow;
	/// <summary>
	/// Index into allItems shown in each window, or -1 when the window is closed.
	/// </summary>
	private int[] itemUsedInWindow;
	/// <summary>
	/// Parallel to allItems; an item is marked true once touched and is never drawn again.
	/// </summary>
	private bool[] foundItems;
	
	private int totalWindows;
	private int maxOpenedWindows;
	
	private Item targetItem;
	
	private float windowOpenedMinDuration;
	private float windowOpenedMaxDuration;
	private float windowClosedMinDuration;
	private float windowClosedMaxDuration;
	
	private float displayItemTextChance;
	
	private SpeedMatchGame.targetModes game_mode;
	private bool showTargetAsImg;
	
	/// <summary>
	/// Gates Update: set at the end of BuildLevel and cleared on win, loss and time up.
	/// </summary>
	private bool updateCustom;
	private float updateCustomTiming;
	private float prevUpdateCustomTiming;
	
	/// <summary>
	/// Keyed by itemId, so items sharing an id share one texture.
	/// </summary>
	private Dictionary<string, Texture2D> m_cachedTextures = new Dictionary<string, Texture2D>();
	
	private List<Texture2D> textures = new List<Texture2D>();
	private List<string> items = new List<string>();
	
	private List<Texture2D> targetTextures = new List<Texture2D>();
	private List<string> targetItems = new List<string>();
	
	void Update() {
		// For the lag free update in all kind of framerates.
		if(updateCustom && this.IsTimeRunning)
		{
			// Frame time accumulates until it reaches 0.1, then the whole amount is taken off each
			// timer and the accumulator drops to 0. For example, frames of 0.06 and 0.05 give one
			// step of 0.11.
			updateCustomTiming += Time.deltaTime;
			if(updateCustomTiming >= 0.1f)
			{
				prevUpdateCustomTiming = updateCustomTiming;
				updateCustomTiming -= prevUpdateCustomTiming;
				// A fresh shuffled order each step, so when several windows fall due together,
				// which one gets a free slot under maxOpenedWindows is random.
				int[] randomWindowOrder = new int[totalWindows];
				for(int i = 0; i < totalWindows; ++i)
				{
					randomWindowOrder[i] = i;
				}
				AppCommon.ShuffleIntArray(randomWindowOrder);
				
				for(int i = 0, windowIndex ; i < totalWindows ; ++i)
				{
					
					windowIndex = randomWindowOrder[i];
					// WINDOW'S OPEN
					if( itemUsedInWindow[windowIndex] != -1 &&
				   		secondsToCloseWindow[windowIndex] > 0 )
				   	{
						secondsToCloseWindow[windowIndex] -= prevUpdateCustomTiming;
						
						if(secondsToCloseWindow[windowIndex] <= 0)
						{
							CloseWindow(windowIndex);
						}
				   	}
				   	// SHOULD OPEN WINDOW
				   else if(secondsToOpenWindow[windowIndex] > 0)
				   {
				   		secondsToOpenWindow[windowIndex] -= prevUpdateCustomTiming;
				   		if(secondsToOpenWindow[windowIndex] <= 0)
				   		{
				   			TryOpenWindow(windowIndex);
				   		}
				   }
				}
			}
		}
	}
	
	public override bool UpdateUI(LevelParams parameters)
	{	
		SpeedMathLevelParams speedMathParams = (SpeedMathLevelParams)parameters;
		
		SchedulePausableSound(SND_ID_SPEEDMATCH_NEW_OBJECT, false);
		
		rotateItems = speedMathParams.rotateItemsChance;
		
		targetItemText = speedMathParams.targetText;
		correctItems = speedMathParams.correctItems;
		allItems = speedMathParams.shuffledItems;
		targetItem = speedMathParams.targetItem;
		
		windowOpenedMinDuration = speedMathParams.windowOpenedMinDuration;
		windowOpenedMaxDuration = speedMathParams.windowOpenedMaxDuration;
		windowClosedMinDuration = speedMathParams.windowClosedMinDuration;
		windowClosedMaxDuration = speedMathParams.windowClosedMaxDuration;
		
		displayItemTextChance = speedMathParams.displayItemTextChance;
		
		game_mode = speedMathParams.target_mode;
		maxOpenedWindows = speedMathParams.openedWindows;
		allowInvert = speedMathParams.allowInvert;
		showSilhouettesChance = speedMathParams.showSilhouettesChance;
		
		showTargetAsImg = (game_mode == SpeedMatchGame.targetModes.AS_IMG);
		
		// Reallocated to totalWindows and zero-filled; BuildLevel then sets each itemUsedInWindow
		// to -1.
		itemUsedInWindow = new int[totalWindows];
		
		secondsToOpenWindow = new float[totalWindows];
		secondsToCloseWindow = new float[totalWindows];
		
		foundItems = new bool[allItems.Count];
		
		// Resets found flags for the new item list and requests each item's texture through the
		// cache.
		for (int i = 0; i < allItems.Count; ++i)
		{
			foundItems[i] = false;
			GetItemTexture( allItems[i] );
		}
		
		// Clears button textures, unloads unused assets and empties the cache; the target texture
		// is fetched again in DrawTargetItem.
		ClearCurrentTextures();
		
		BuildLevel();
		
		EnableControlsAfterAnims();
		isTouchEnabled = true;
		return true;
	}
	
	//texture cache added due memory issues
	Texture2D GetItemTexture( Item it )
	{
		Texture2D ret;
		// On a miss, the item's sprite is fetched once and stored for later calls with the same
		// itemId.
		if(m_cachedTextures.TryGetValue(it.itemId, out ret))
			return ret;
		else
		{
			ret = it.GetSprite();
			m_cachedTextures[it.itemId] = ret;
			return ret;
		}
	}
	
	void TryOpenWindow(int winIndex)
	{
		int openedWindows = 0;
		for(int i = 0 ; i < totalWindows ; ++ i)
		{
			if(itemUsedInWindow[i] != -1) openedWindows++;
		}
		
		// When all slots are taken, the open timer is set to 0.3, which is positive again, so
		// Update retries this window after that time.
		if(openedWindows < maxOpenedWindows)
		{
			OpenWindow(winIndex);
		}
		else
		{
			//try again in short time
			secondsToOpenWindow[winIndex] = 0.3f;
		}
	}
	
	void OpenWindow(int winIndex)
	{
		//window is already open
		if(itemUsedInWindow[winIndex] != -1)
			return;
		
		// Number of correct items currently shown in some window.
		int avalibleCorrectItems = 0;
		
		int openedWindows = 0;
		bool allItemsOpenedOrFound = true;
		for(int i = 0 ; i < totalWindows ; ++ i)
		{
			if(itemUsedInWindow[i] != -1) openedWindows++;
		}
		
		//Check if next window can be opened
		for(int i = 0 ; i < allItems.Count ; ++i)
		{
			bool itemIsOpened = false;
			
			for(int j = 0 ; j < totalWindows ; ++ j)
			{
				if(itemUsedInWindow[j] == i)
				{
					itemIsOpened = true;
					Item it = allItems[i];
					if(correctItems.Contains(it))
					{
						avalibleCorrectItems++;
					}
				}
			}
			
			// An item that is neither found nor shown anywhere is still available to draw.
			if(!itemIsOpened && !foundItems[i])
			{
				//there is still item that is not found and will not be opened
				//so this window must open.
				allItemsOpenedOrFound = false;
			}
		}
		
		// Closing an already-closed window leaves itemUsedInWindow at -1, so CloseWindow returns
		// before setting an open timer. With secondsToOpenWindow already at or below zero, Update
		// never reopens this window.
		if(allItemsOpenedOrFound)
		{
			//all items are opened or found, don't ever open this window again,
			//just close it so we have space for opening another one if possible
			CloseWindow(winIndex);
			return;
		}
		
		int index;
		Item item;
		// Draws random indices until one is neither found nor shown and passes the throttle; the
		// check above means at least one unfound, unshown item exists.
		while(true)
		{
			index = Random.Range(0, allItems.Count);
			bool found = false;
			item = allItems[index];
			
			//don't repeat items already found
			if(foundItems[index])
				continue;
			
			//don't repeat items already showed in one of the windows			
			for(int i = 0 ; i < totalWindows ; ++ i)
			{
				if(itemUsedInWindow[i] == index)
				{
					found = true;
				}
			}
			
			//prevent oppening wrong items over and over and still not showing any of the good ones
			int numberToCompare = Random.Range(0, 100);
			// Wrong streak as a percentage of open windows. With a streak of 2 and 4 windows open
			// this gives 50, so if no correct item is shown and more than maxOpenedWindows - 2
			// windows are open, a wrong candidate is rejected on about half the draws.
			int valueForComparing = (int)(100f * (wrongItemsSelectedInArow / (float)openedWindows));
			if((
				(numberToCompare < valueForComparing) && avalibleCorrectItems == 0) &&
				openedWindows > (maxOpenedWindows - 2) && !correctItems.Contains(item))
				continue;
			
			if(!found)
			{
				if(correctItems.Contains(item))
				{
					wrongItemsSelectedInArow = 0;
				}
				else
				{
					wrongItemsSelectedInArow++;
				}
				break;
			}
		}

		itemUsedInWindow[winIndex] = index;
		
		// A random integer from 0 to 99 picks the open duration through a linear interpolation
		// between the min and max opened durations.
		int duration = Random.Range(0, 100);
		float time = Interpolation.Interpolate(windowOpenedMinDuration, windowOpenedMaxDuration, 100, duration,Interpolation.type.Linear);
		secondsToCloseWindow[winIndex] = time;
		// -1 stops the open countdown while the window shows its item.
		secondsToOpenWindow[winIndex] = -1;
		
		DrawItem(item, winIndex);
	}
	
	void CloseWindow(int winIndex)
	{
		// The button always closes visually, but timers change only if the window held an item.
		windows[winIndex].Close();
		
		if(itemUsedInWindow[winIndex] == -1)
			return;
		
		//close window
		itemUsedInWindow[winIndex] = -1;
		
		int duration = Random.Range(0, 100);
		float time = Interpolation.Interpolate(windowClosedMinDuration, windowClosedMaxDuration, 100f, duration, Interpolation.type.Linear);
		secondsToOpenWindow[winIndex] = time;
		// -1 stops the close countdown until the window opens again.
		secondsToCloseWindow[winIndex] = -1;
	}
	
	void DrawItem(Item it, int winIndex) {
		//check to display the item's picture based on level parameters (displayItemTextChance)
		bool isImageItem = true;
		
		// The chance is a fraction: 0.25 gives 25, so rolls 0–24 (25 in 100) choose text. Only the
		// image path calls ShowNewItem.
		float tempCalculationVar1 = (100 * displayItemTextChance);
		float tempCalculationVar2 = Random.Range(0, 100);
		
		if(tempCalculationVar2 < tempCalculationVar1){
			isImageItem = false;
		}
		
		if(isImageItem)
		{
			// This local shadows the allowInvert field, which is not read here.
			bool allowInvert = true;
			
			int inv = Random.Range(0,100);
			// rotateItems is a fraction: 0.3 makes rolls 0–29 set allowInvert to false.
			if( (inv / 100f) < rotateItems){
				allowInvert = false;
			}
			
			windows[winIndex].ShowNewItem(
				GetItemTexture(it),
				it,
				targetFrameRect,
				panelSprite.transform.localScale.x,
				false,
				allowInvert,
				panelSprite.transform.eulerAngles.z,
				secondsToCloseWindow[winIndex],
				showSilhouettesChance);
		}
	}
	
	protected override void InitUICustom()
	{
		winSize = Vars.i.GetSize("SpeedMatch_windows_win_size");
		targetFrameRect = Vars.i.GetRect("SpeedMatch_target_frame_rect");
		totalWindows = Vars.i.GetInt("SpeedMatch_windows");
		itemHitDur = Vars.i.GetFloat("SpeedMatch_anims_item_hit_seconds");
		itemReCenterDur = Vars.i.GetFloat("SpeedMatch_anims_item_recenter_seconds");
		
		// Arrays are sized to buttonPositions here; UpdateUI later reallocates the timer arrays to
		// totalWindows.
		windows = new SpeedMatchButton[buttonPositions.Length];
		secondsToOpenWindow = new float[windows.Length];
		secondsToCloseWindow = new float[windows.Length];
		itemUsedInWindow = new int[windows.Length];
		
		for(int i = 0; i < totalWindows ; ++ i)
		{
			windows[i] = NGUITools.AddChild(windowsParent.gameObject, buttonPrefab.gameObject).GetComponent<SpeedMatchButton>();
			windows[i].transform.localPosition = buttonPositions[i];
			// Each button reports taps through OnTouchOff.
			windows[i].SetValues(this, winSize, OnTouchOff);
		}
	}
	
	void BuildLevel() {
		DrawTargetItem();
		
		for(int i = 0 ; i < totalWindows ; ++ i)
		{
			int duration = Random.Range(0,100);
			// Open timers start at half a random closed duration, so the first windows appear
			// sooner than later reopenings.
			float time = Interpolation.Interpolate(windowClosedMinDuration, windowClosedMaxDuration, 0f, 100f, duration, Interpolation.type.Linear);
			
			windows[i].Close();
			secondsToOpenWindow[i] = time/2;
			secondsToCloseWindow[i] = 0;
			// Close timer 0 and item -1 mark every window closed, with only the open countdown
			// running.
			itemUsedInWindow[i] = -1;
		}
		wrongItemsSelectedInArow = 0;
		
		// Update starts stepping only now, after every timer is seeded.
		updateCustom = true;
	}
	
	// Draws the object to disclose.
	void DrawTargetItem() {
		if(showTargetAsImg)
		{
			float height = targetFrameRect.height;
			float width = targetFrameRect.width;
			
			panelSprite.mainTexture = GetItemTexture(targetItem);
			
			// Rotation is reset before the sprite is scaled to the target frame.
			panelSprite.transform.rotation = Quaternion.identity;
			GetScaledSpriteForItem(targetItem, panelSprite.transform, new Vector2(width, height));
			
			//show sprite (kill label)
			panelShown = panelSprite;
			panelLabel.gameObject.SetActive(false); 
		}
		else
		{
			panelLabel.text = targetItemText;
			
			//Show label (kill sprite)
			panelShown = panelLabel;
			panelSprite.gameObject.SetActive(false); 
		}
		
		panelShown.gameObject.SetActive(true);
		
		// Starts transparent, then fades in over the win fade-out interval.
		panelShown.alpha = .0f;
		FadeInTargetItem();
	}
	
	void AnimateItemOnResultInsideSlot(int winIndex) {
		// The win fade-out interval is used for both won and lost results.
		this.windows[winIndex].AnimateOnResult(animsIntervalsWinFadeOut);
	}
	
	protected override void ShowLevelLost()
	{
		for(int i = 0 ; i < totalWindows ; ++ i)
			AnimateItemOnResultInsideSlot(i);
		
		FadeOutTargetItem();
		// Stopping Update keeps windows from opening or closing during the result animation.
		updateCustom = false;
		base.ShowLevelLost();
	}
	
	protected override void ShowLevelWon()
	{
		for(int i = 0 ; i < totalWindows ; ++ i)
			AnimateItemOnResultInsideSlot(i);
		
		FadeOutTargetItem();
		updateCustom = false;
		base.ShowLevelWon();
	}
	
	void FadeInTargetItem()
	{
		// Running fades are cancelled first, so fade-in and fade-out never run on the same widget
		// at once.
		Anims.Cancel(panelShown);
		Anims.Perform(new Anims.FadeTo(animsIntervalsWinFadeOut, 1), panelShown);
		Anims.Cancel(panelGlow);
		Anims.Perform(new Anims.FadeTo(animsIntervalsWinFadeOut, 1), panelGlow);
	}
	
	void FadeOutTargetItem()
	{
		Anims.Cancel(panelShown);
		Anims.Perform(new Anims.FadeTo(animsIntervalsWinFadeOut, 0), panelShown);
		Anims.Cancel(panelGlow);
		Anims.Perform(new Anims.FadeTo(animsIntervalsWinFadeOut, 0), panelGlow);
	}
	
	public override void ShowTimeIsUp()
	{
		updateCustom = false;
		// Cancels animations on this transform before the base time-up handling.
		Anims.Cancel(transform);
		base.ShowTimeIsUp();
	}
	
	void OnTouchOff(SpeedMatchButton button) {
		if (isTouchEnabled && InteractionsAllowed)
		{
			// Finds the tapped button's window by reference; null slots never match a real button.
			for ( int i = 0; i < windows.Length; ++i )
			{
				if ( button == windows[i] )
				{
					int itemIndex = itemUsedInWindow[i];
					
					if ( itemUsedInWindow[i] >= 0)
					{
						Item it = allItems[itemIndex];
						
						// If we find the item, we stop checking new items, just call deltas.
						if (!foundItems[itemIndex])
						{
							// The event carries the allItems index, not the window index. Taps on
							// closed windows or found items send nothing.
							DispatchEvent(new SingleTouch(itemIndex));
						}
					}
					return;
				}
			}
		}
	}
	
	public void DisplayWrongTouchAt( int index ) {
		// Marking the item found removes it from the pool OpenWindow draws from.
		foundItems[index] = true;
		//find windows with this item
		for(int i = 0 ; i < totalWindows ; ++i )
		{
			int windowItemIndex = itemUsedInWindow[i];
			if(windowItemIndex == index)
			{
				//close found window
				SpeedMatchButton winToClose = windows[i];
				//recalculate close duration
				secondsToCloseWindow[i] = itemHitDur + winToClose.itemZoomOutDur + itemReCenterDur;
				winToClose.AnimateOnUntouch(itemHitDur, false);
			}
		}
	}
	
	public void DisplayCorrectTouchAt( int index ) {
		foundItems[index] = true;
		//find windows with this item
		for(int i = 0 ; i < totalWindows ; ++i )
		{
			int windowItemIndex = itemUsedInWindow[i];
			if(windowItemIndex == index)
			{
				//close found window
				SpeedMatchButton winToClose = windows[i];
				//recalculate close duration
				secondsToCloseWindow[i] = itemHitDur + winToClose.itemZoomOutDur + itemReCenterDur;
				// true marks a correct hit; DisplayWrongTouchAt passes false.
				winToClose.AnimateOnUntouch(itemHitDur, true);
			}
		}
	}
	
	public void DisplayCorrectTouchWithSoundAt ( int index ) {
		SoundCorrect ();
		DisplayCorrectTouchAt( index );
	}
	
	protected override void DoSimulateCorrectAnswer() {
		List<int> fakeCorrectTouches = new List<int>();
		
		// Collects every correct item index, whether or not it is currently shown.
		for(int i = 0 ; i < allItems.Count ; ++ i)
			if (correctItems.Contains(allItems[i]))
				fakeCorrectTouches.Add(i);
		
		DispatchEvent(new MultiTouch(fakeCorrectTouches));
	}
	
	protected override void DoSimulatePartialCorrectAnswer() {
		List<int> fakeCorrectTouches = new List<int>();
		
		// Sends at most one touch: the first open, touch-enabled window showing a correct item. If
		// there is none, an empty MultiTouch is still dispatched. DoSimulateWrongAnswer does the
		// same for wrong items.
		for(int i = 0; i < totalWindows ; ++i)
		{
			//item present && window active && item correct
			if(itemUsedInWindow[i] >= 0 && windows[i].IsTouchEnabled() && correctItems.Contains(allItems[itemUsedInWindow[i]]))
			{
				fakeCorrectTouches.Add(itemUsedInWindow[i]);
				break;
			}
		}
		
		DispatchEvent(new MultiTouch(fakeCorrectTouches));
	}

	protected override void DoSimulateWrongAnswer() {
		List<int> fakeWrongTouches = new List<int>();

		for(int i = 0; i < totalWindows ; ++i)
		{
			//item present && window active && item not correct
			if(itemUsedInWindow[i] >= 0 && windows[i].IsTouchEnabled() && !correctItems.Contains(allItems[itemUsedInWindow[i]]))
			{
				fakeWrongTouches.Add(itemUsedInWindow[i]);
				break;
			}
		}
		DispatchEvent(new MultiTouch(fakeWrongTouches));
	}

	public override bool AnswerIsGradual { get { return true; } }
	
	void ClearCurrentTextures()
	{	
		foreach(SpeedMatchButton btn in windows)
		{
			// The null check skips slots beyond totalWindows that never got a button.
			if(btn != null)
				btn.ClearTexture();
		}
		
		Resources.UnloadUnusedAssets();
		
		// The cache is emptied too, so no textures are reused after assets are unloaded.
		m_cachedTextures.Clear();
	}
	
	void OnDestroy()
	{
		// The target panel's texture is destroyed explicitly before the shared cleanup.
		Object.Destroy(panelSprite.mainTexture);
		ClearCurrentTextures();
	}
}
