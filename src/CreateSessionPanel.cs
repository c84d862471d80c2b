/*
 * Lets the player pick four mini games from a paged, scrollable grid of icon tiles and place them
 * into four selection slots, then start or cancel the session. Init must run after Awake, because
 * the grid, tiles and slot frames are built from the prefabs that Awake loads. Its first-time path
 * makes the panel interactive; its replay path lays out the session's games again and runs the
 * given play action. The shared state is m_selectedIconIndices, which maps each slot to an index
 * in m_icons. SelectItem, UnSelectItem and SetSelectedMinigames write it, and the validity check,
 * energy cost and SelectedGames read it. Tiles call back into TapIcon, StartDrag and TapObject,
 * and lastTappedIcon holds the tile currently picked up.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia;
using ValleRia.Collections;
using ValleRia.Actions;

using Application = ValleRia.Application;

public class CreateSessionPanel : GraphicLayer 
{
	/// <summary>
	/// Sizes wheelSounds. SetupReferences loads the clips click1 through click9, because the name
	/// uses i+1.
	/// </summary>
	private const int NUM_CLICK_SOUNDS = 9;


	private ValleRia.Actions.IAction m_playAction;
	private IPlaySession m_session;

	private GameIconTile iconPrefab;
	private GameObject iconFramePrefab;
	private UISprite pageBGPrefab;
	/// <summary>
	/// Width of one page in the scroll-offset arithmetic of GetCenteredIndexFromPosition.
	/// </summary>
	private float m_itemWidth = 528f;

	private float panelHeightFromCenter;

	private Transform m_gridContent;
	public UIPanel selectedPanel;
	private UIGrid gridPanel;
	public UIPanel dragPanel;

	private GameObject m_scrollingBG;
	private UIScrollView m_scrollView;

	//Sounds
	public AudioClip SND_ID_GAME_ICON_UNDOCKED;
	public AudioClip SND_ID_SLIDER_MOVED;
	public AudioClip[] wheelSounds;

	//SELECTION WHEEL
	private UISprite scrollingWheel;
	/// <summary>
	/// While true, SetSelectedMinigames spaces out the dock tweens by the multistep interval.
	/// </summary>
	private bool m_firstTimeShown = true;
	/// <summary>
	/// The first SetSelectedMinigames call clears this, so only that call waits for the intro
	/// descend durations before docking.
	/// </summary>
	private bool m_firstDescendFlag = true;

	//Buttons row
	private UIButton m_buttonShuffle;
	private UIButton m_buttonPlay;
	private Transform m_buttonPlayPanel;
	private UILabel m_buttonPlayLbl;
	private UISprite m_buttonPlayEnergySprite;

	private UIButton m_buttonBack;
	private Transform m_buttonBackPanel;

	private UIButton m_buttonMode;
	private Transform m_buttonModePanel;
	private PlayModeButton m_playModeButton;

	//BACKGROUND
	private UITexture m_background;
	public UISprite lightPrefab;
	public UnityEngine.CircleCollider2D shuffleButtonCollider;

	private GameIconTile m_tapped;

	/// <summary>
	/// Applied to scrollWheelFactor while the wheel background is pressed. OnReleaseWheel resets it
	/// to 1.
	/// </summary>
	private const float m_fastSlidingSpeedMultiplier = 13f;
	/// <summary>
	/// Number of selection slots. It sizes the slot arrays, the shuffle request and the validity
	/// check.
	/// </summary>
	private const int m_totalMiniGames = 4;
	/// <summary>
	/// With the four columns set in SetupUI, this gives 12 icons per page.
	/// </summary>
	private const int m_iconRows = 3;
	private float m_iconPadV;
	private float m_lightYOffset;

	private float m_iconPadH;
	//CARDS
	private int m_totalPages;
	private float m_buttonPlayOrigXPos;
	private float m_buttonBackOrigXPos;
	private int currentPage;
	public int CurrentPage { get { return currentPage;} }

	/// <summary>
	/// Light currently showing "page-on", so SetLight can switch it back off.
	/// </summary>
	int m_lastLightActive = 0;

	private Vector3[] m_selectionPositions;
	private GameIconFrame[] m_selectionFrames;

	private GameIconTile[] m_icons;
	private GameIconFrame[] m_iconFrames;
	private Transform[] m_iconGridImage;
	private UISprite[] m_lights;

	/// <summary>
	/// Slot i holds an index into m_icons, or -1 when empty. SelectItem swaps occupants so that a
	/// tile sits in only one slot.
	/// </summary>
	private int[] m_selectedIconIndices;

	private IList<string> m_availableGames;
	private UICenterOnChild m_centerOnChild;

	private int m_currentEnergyRequirement = 0;
	private bool m_playButtonShown;

	/// <summary>
	/// Result handed to NotifyWithResult. It is set by the back and play buttons.
	/// </summary>
	private CustomSessionSetupResultType m_result;

	/// <summary>
	/// Tile that is currently picked up by a tap or drag, or null. Most tap handlers either resolve
	/// it into a slot or the grid, or clear it.
	/// </summary>
	private GameIconTile lastTappedIcon;

 
	/// <summary>
	/// Prefabs must be loaded here, before Init, because SetupUI instantiates them.
	/// </summary>
	void Awake()
	{
		RegisterButtonHandlers();
		CreateBorders();
		LoadPrefabs();
	}
	
	void CreateBorders()
	{
		string textureName = ResolutionHelper.GetTextureResolutionFolder() + "/Borders/borders-CustomWorkout";
		
		Transform bg = this.transform.FindChild("BG");
		GraphicLayer.ins.CreateScreenBorders(this.gameObject, textureName, 0, 0);  
		
		// The child named Panel(Clone) is looked up after the borders are created and is given
		// depth 1.
		UIPanel panel = this.transform.FindChild("Panel(Clone)").GetComponent<UIPanel>();
		panel.depth = 1;
	}

	/// <summary>
	/// Pairs with the CreatePanel call in FirstTimeInit.
	/// </summary>
	void OnDestroy() {

		StatusPanelManager.DestroyPanel();
	}

	/// <summary>
	/// A null session, or one with CurrentGameIndex -1, gets the interactive first-time setup. Any
	/// other session takes the replay path.
	/// </summary>
	public void Init(IList<string> _availableGames, IPlaySession _session = null, IAction _playAction = null)
	{
		m_playAction = _playAction;
		m_availableGames = _availableGames;
		m_session = _session;

		if(m_session == null || m_session.CurrentGameIndex == -1)
			FirstTimeInit();
  		else
    		SubsequentInit();
	}

	void FirstTimeInit()
	{
		StatusPanelManager.CreatePanel(new StatusPanelOptions(false));

   		SetupReferences();
		SetupButtons();
		SetupUI();

		CheckSessionValidity();

		AnimateLeftPanel(true);
		EnableTouch();
	}

	/// <summary>
	/// Replay path. Touch, tile input and the wheel collider are all disabled, so the restored
	/// layout cannot change before m_playAction runs half a second later.
	/// </summary>
	private void SubsequentInit()
	{
		SetupReferences();
		SetupButtons();
		SetupUI();

		CheckSessionValidity();

		isTouchEnabled = false;
		EnableIcons(false);
		SetInitialState();
		
		scrollingWheel.GetComponent<BoxCollider2D>().enabled = false;

		(new SequencialCompositeAction(new IAction[]{
			StandardActionFactory.CreateDelay(TimeSpan.FromSeconds(0.5)),
			m_playAction
		})).Execute();
	}

	/// <summary>
	/// Places each game of the session on its slot position under selectedPanel and fades in that
	/// slot's frame. m_selectedIconIndices is left untouched here. AllGames may hold at most four
	/// entries, the length of m_selectionPositions.
	/// </summary>
	private void SetInitialState()
	{
		for(int i = 0; i < m_session.AllGames.Count; ++i)
		{
			string currGame = m_session.AllGames[i];
			
			// If no tile name matches, iconIndex stays 0 and the first tile is moved.
			int iconIndex = 0;
			for(int iIcon = 0; iIcon < m_icons.Length; iIcon++)
			{
				// Matching relies on tile GameObject names equalling game IDs, the same assumption
				// SetSelectedMinigames makes.
				if(m_icons[iIcon].name.Equals(currGame))
				{
					iconIndex = iIcon;
					break;
				}
			}

			m_icons[iconIndex].transform.parent =  selectedPanel.transform;
			m_icons[iconIndex].transform.localPosition = m_selectionPositions[i];
			m_selectionFrames[i].SelectionFadeIn(currGame);
		}
	}

	private void EnableIcons(bool _enable)
	{
		for(int i = 0; i < m_icons.Length; i++)
		{
			m_icons[i].EnableTouch(_enable);
		}
	}

	private void LoadPrefabs()
	{
		iconPrefab = Resources.Load<GameObject>("Prefabs/Scenes/Workout/WorkoutIconPrefab").GetComponent<GameIconTile>();
		iconFramePrefab = Resources.Load<GameObject>("Prefabs/Scenes/Workout/WorkoutIconFrameContainer");
		pageBGPrefab = Resources.Load<GameObject>("Prefabs/Scenes/Workout/WorkoutSelectionPagePrefab").GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Every child path used here must exist. FindChild returns null for a missing name, and the
	/// chained GetComponent then throws.
	/// </summary>
	private void SetupReferences()
	{
		m_gridContent = this.transform.FindChild("GameGrid");
		selectedPanel = this.transform.FindChild("SelectedPanel").GetComponent<UIPanel>();
		m_scrollView = m_gridContent.FindChild("Scroll View").GetComponent<UIScrollView>();
		gridPanel = m_scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
	 	dragPanel = this.transform.FindChild("HoverPanel").GetComponent<UIPanel>();
		m_scrollingBG = m_gridContent.FindChild("ScrollingBG").gameObject;
		
		SND_ID_GAME_ICON_UNDOCKED = Resources.Load("Sounds/gametile-undock") as AudioClip;
		SND_ID_SLIDER_MOVED = Resources.Load("Sounds/item-slide") as AudioClip;

		wheelSounds = new AudioClip[NUM_CLICK_SOUNDS];
		for (int i = 0; i < NUM_CLICK_SOUNDS; i++)
		{
			string SND_CLICK = String.Format("Sounds/click{0}",(i+1));
			wheelSounds[i] = Resources.Load(SND_CLICK) as AudioClip;
		}

		scrollingWheel = selectedPanel.transform.FindChild("Wheel").GetComponent<UISprite>();

		m_buttonPlayPanel = this.transform.FindChild("playButton");
		m_buttonPlay = m_buttonPlayPanel.FindChild("Button").GetComponent<UIButton>();
		m_buttonPlayLbl = m_buttonPlayPanel.transform.FindChild("Label").GetComponent<UILabel>();
		m_buttonPlayEnergySprite = m_buttonPlayLbl.transform.FindChild("energy").GetComponent<UISprite>();

		m_buttonBackPanel = this.transform.FindChild("backButton");
		m_buttonBack = m_buttonBackPanel.FindChild("Panel").FindChild("btn-back").GetComponent<UIButton>();

		Transform rightPanel = m_buttonPlayPanel.FindChild("Panel");
		m_buttonModePanel = rightPanel.FindChild("gameModesPanel");
		m_buttonMode = m_buttonModePanel.FindChild("gameModeButton").GetComponent<UIButton>();
		m_playModeButton = m_buttonMode.GetComponent<PlayModeButton>();
	}

	/// <summary>
	/// The handlers are bound by method name through EventDelegate. Renaming Forward, GoBack or
	/// ChangeMode breaks the binding without a compile error.
	/// </summary>
	private void SetupButtons()
	{
		m_buttonPlay.onTouchOff.Add(new EventDelegate(this, "Forward"));
		m_buttonBack.onTouchOff.Add(new EventDelegate(this, "GoBack"));
		m_buttonMode.onTouchOff.Add(new EventDelegate(this, "ChangeMode"));
	}

	private void Forward()
	{
		PlayButtonTapped();
	}

	private void GoBack()
	{
		backBtnTapped();

	}

	private void ChangeMode()
	{
		m_playModeButton.OnButtonClicked();
	}


	private void CreatePages(int _iconsPerPage)
	{
		// Rounds up. For example, 26 games at 12 per page gives 3 pages. At least one game is
		// needed, because the ghost pages below attach to m_iconGridImage[1].
		m_totalPages = Mathf.CeilToInt(m_availableGames.Count/(float)_iconsPerPage);

		float offset = pageBGPrefab.width;
		// Real pages use indices 1 through m_totalPages, each placed one page width further right.
		// Index 0 and index m_totalPages+1 are ghost pages.
		m_iconGridImage = new Transform[m_totalPages+2];

		// Create selections
		for(int i = 1; i < m_totalPages+1; i++)
		{
			m_iconGridImage[i] = NGUITools.AddChild(gridPanel.gameObject, pageBGPrefab.gameObject).transform;
			m_iconGridImage[i].localPosition = new Vector3(offset*(i-1), 0, 0);
		}
		
		// Add ghost pages
		m_iconGridImage[0] = NGUITools.AddChild(m_iconGridImage[1].gameObject, pageBGPrefab.gameObject).transform;
		m_iconGridImage[0].localPosition = new Vector3(-offset, 0, 0);
		
		m_iconGridImage[m_totalPages+1] = NGUITools.AddChild(m_iconGridImage[m_totalPages].gameObject, pageBGPrefab.gameObject).transform;
		m_iconGridImage[m_totalPages+1].localPosition = new Vector3(offset, 0, 0);
	}
	
	/// <summary>
	/// Lays out tiles page by page. For i=17 with 12 per page and 4 columns: the page is 1,
	/// pageIndex is 5, column is 1 and row is 1. The tile goes under m_iconGridImage[2] at X[1],
	/// Y[1]. "row" picks the X entry and "column" the Y entry, so the X array needs at least 4
	/// values and the Y array at least 3.
	/// </summary>
	private void CreateGameIconTiles(int _iconsPerPage, int _iconColumns)
	{
		int gridColumns = _iconColumns;

		float[] GRID_X_POSITIONS = Vars.i.GetFloatArray("custom_workout_x_positions");
		float[] GRID_Y_POSITIONS = Vars.i.GetFloatArray("custom_workout_y_positions");

		
		m_icons = new GameIconTile[m_availableGames.Count];
		m_iconFrames = new GameIconFrame[m_availableGames.Count];

		for(int i = 0; i < m_availableGames.Count; i++)
		{
			int iconPage = i/_iconsPerPage;
			int pageIndex = i%_iconsPerPage;
			int column = pageIndex / gridColumns;
			int row = pageIndex % gridColumns;
			
			// Each tile and its frame share a parent page and the same grid position.
			GameIconTile icon = NGUITools.AddChild(m_iconGridImage[iconPage+1].gameObject, iconPrefab.gameObject).GetComponent<GameIconTile>();
			GameIconFrame iconFrame = NGUITools.AddChild(m_iconGridImage[iconPage+1].gameObject, iconFramePrefab.gameObject).GetComponent<GameIconFrame>();
			
			Vector3 iconGridPosition = new Vector3(GRID_X_POSITIONS[row], GRID_Y_POSITIONS[column], -3);
			
			m_icons[i] = icon;
			// The value i is passed as the tile's Index. The rest of the panel uses Index as the
			// position in m_icons.
			icon.Initialize(m_availableGames[i], this, iconGridPosition, i, iconPage);
			
			m_iconFrames[i] = iconFrame;
			iconFrame.Initialize(m_availableGames[i], this, iconGridPosition, i, iconPage);
		}
	}

	/// SELECTION	
	private void SetupSelectionPositions()
	{
		// Builds the four slots. Each takes its own X, a shared Y and z of -2, and gets a frame in
		// selectedPanel. Each frame is initialised with m_availableGames[i], so at least four
		// games must be available.
		float[] SELECTION_X_POSITIONS = Vars.i.GetFloatArray("create_session_selection_x_start");
		float SELECTION_Y_POSITION = Vars.i.GetFloat("create_session_selection_y_start");

		m_selectionPositions = new Vector3[m_totalMiniGames];
		m_selectedIconIndices = new int[m_totalMiniGames];
		m_selectionFrames = new GameIconFrame[m_totalMiniGames];
		
		for(int i = 0; i < m_totalMiniGames; i++)
		{
			m_selectedIconIndices[i] = -1;
			m_selectionPositions[i] = new Vector3(SELECTION_X_POSITIONS[i], SELECTION_Y_POSITION, -2);
			
			GameIconFrame iconFrame = NGUITools.AddChild(selectedPanel.gameObject, iconFramePrefab.gameObject).GetComponent<GameIconFrame>();
			m_selectionFrames[i] = iconFrame;
			iconFrame.Initialize(m_availableGames[i], this, m_selectionPositions[i], i, -1);
		}
	}

	private void SetupUI()
	{
		m_lightYOffset = Vars.i.GetFloat("create_session_lights_y_offset");
		m_iconPadV = Vars.i.GetFloat("create_session_pool_slots_pad_v");
		m_iconPadH = Vars.i.GetFloat("create_session_pool_slots_pad_h");

		// The original x positions are kept so the hide animations can slide the buttons back to
		// them.
		m_buttonPlayOrigXPos = m_buttonPlayPanel.localPosition.x;
		m_buttonBackOrigXPos = m_buttonBackPanel.localPosition.x;
		
		int gridColumns = 4;
		// 4 columns times 3 rows gives 12 tiles per page.
		int iconsPerPage = gridColumns * m_iconRows;
		
		//CREATE PAGES
		CreatePages(iconsPerPage);
		
		// INSTANTIATE ICONS
		CreateGameIconTiles(iconsPerPage, gridColumns);
		SetupSelectionPositions();
		AttachDragEvents();
		CreateCenterOnChild();
		
		CreateWheelLights();
		SetLight(0);

	}

	public override void OnKeyBack()
	{
		backBtnTapped();
	}
	
	public override void OnKeyMenu()
	{
		backBtnTapped();
	}
	
	/// <summary>
	/// Pressing and releasing the scrolling background drives the wheel turbo and the page snap.
	/// </summary>
	private void AttachDragEvents()
	{
		UIEventTrigger e = m_scrollingBG.AddComponent<UIEventTrigger>();
		e.onPress.Add(new EventDelegate(this, "OnPress"));
		e.onRelease.Add(new EventDelegate(this, "OnRelease"));
	}
	
	private void OnRelease()
	{
		OnReleaseWheel();
	}
	
	private void OnPress()
	{
		OnPressWheel();
	}
	
	private void CreateCenterOnChild()
	{
		m_centerOnChild = gridPanel.GetComponent<UICenterOnChild>();
		m_centerOnChild.Recenter();
		// Sets the centering component's next-page threshold to 30.
		m_centerOnChild.nextPageThreshold = 30f;
	}
	
	/// <summary>
	/// Creates one light per page, spaced at 1.19 light widths and centred. With 3 pages and width
	/// 20, the interval is 23.8 and offset.x is 23.8, so the lights sit at -23.8, 0 and 23.8.
	/// Because the whole offset is negated, y also becomes -(prefab y + m_lightYOffset).
	/// </summary>
	private void CreateWheelLights()
	{
		int lightSize = Vars.i.GetInt("custom_workout_light_size");
		int lightCount = m_totalPages;
		m_lights = new UISprite[lightCount];

		float interval = lightPrefab.width * 1.19f;
		Vector3 offset = new Vector3((interval*lightCount/2.0f) - (interval*0.5f), lightPrefab.transform.localPosition.y+m_lightYOffset, 0);

		for (int i = 0; i < m_totalPages; i++)
		{
			if(i < lightCount) {
				m_lights[i] = NGUITools.AddChild(scrollingWheel.gameObject, lightPrefab.gameObject).GetComponent<UISprite>();
				m_lights[i].transform.localPosition = -offset + (Vector3.right * interval * i);
				m_lights[i].width 	= lightSize;
				m_lights[i].height 	= lightSize;
			}
		}
	}
	
	
	private void SetLight(int _index)
	{
		// m_lights.Length equals m_totalPages, so the lerp returns _index itself. For example,
		// index 2 of 3 gives Lerp(0,3,0.667)=2. _index must be in 0..m_totalPages-1.
		int lightIndex = Mathf.RoundToInt(Mathf.Lerp(0, m_lights.Length, _index / (float)m_totalPages));
		
		m_lights[m_lastLightActive].spriteName = "page-off";
		m_lights[lightIndex].spriteName = "page-on";
		
		m_lastLightActive = lightIndex;
	}
	
	private int GetCenteredIndexFromPosition()
	{
		// The page count cancels out, leaving -(int)((x - 264)/528), truncated toward zero. At x=0
		// the result is 0. At x=-528 it is -1.5, which becomes 1. At x=-800 it is about -2.02,
		// which becomes 2. Only the upper end is clamped below.
		int currentIndex = -(int)(((m_scrollView.transform.localPosition.x-(m_itemWidth/2))/(m_itemWidth*m_totalPages)) * m_totalPages);
		currentIndex = (currentIndex >= m_totalPages) ? (m_totalPages-1) : currentIndex;
		return currentIndex;
	}
	
	#region ANIMATION
	
	/// <summary>
	/// Places the grid, drag and selection panels one screen height up. After the fade duration, it
	/// eases them down with SineOut to y panelHeightFromCenter and z -3.
	/// </summary>
	private void OnEnter()
	{
		AnimateButtons(true);

		float introFadeAnimDur = Vars.i.GetFloat("create_session_panel_intro_fade_anim_dur");
		float introAnimDur = Vars.i.GetFloat("create_session_panel_intro_anim_dur");
		
		//INITIAL STATES
		m_gridContent.transform.localPosition = Vector3.up*ResolutionHelper.currentScreenHeight;
		dragPanel.transform.localPosition = Vector3.up*ResolutionHelper.currentScreenHeight;
		selectedPanel.transform.localPosition = Vector3.up*ResolutionHelper.currentScreenHeight;
		
		
		//DESCEND
		Vector3 slideDown = (Vector3.up*panelHeightFromCenter);
		Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(introAnimDur, Vector3.forward*-3 + slideDown), Interpolation.type.SineOut), m_gridContent, introFadeAnimDur);
		Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(introAnimDur, Vector3.forward*-3 + slideDown), Interpolation.type.SineOut), dragPanel, introFadeAnimDur);
		Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(introAnimDur, Vector3.forward*-3 + slideDown), Interpolation.type.SineOut), selectedPanel, introFadeAnimDur);
	}
	
	#endregion
	
	/// <summary>
	/// Returns the slot whose position is nearest by squared distance. Ties keep the lower slot,
	/// and slot 0 is returned even when every slot is far away.
	/// </summary>
	public int GetSelectionPosition(Vector3 _itemPosition)
	{
		int closest = 0;
		
		for(int i = 0; i < m_selectionPositions.Length; i++)
		{
			float newDist = (m_selectionPositions[i]-_itemPosition).sqrMagnitude;
			float oldDist = (m_selectionPositions[closest]-_itemPosition).sqrMagnitude;
		
			if(newDist < oldDist)
				closest = i;
		}
		
		return closest;
	}
	
	/// <summary>
	/// No bounds check: _index must be 0..3.
	/// </summary>
	public Vector3 GetSelectionPosition(int _index)
	{
		return m_selectionPositions[_index];
	}
	
	#region SELECTION
	
	public void SelectItem(int _iconIndex)
	{
		SelectItem(_iconIndex, GetSelectionPosition(m_icons[_iconIndex].transform.localPosition));
	}
	
	/// <summary>
	/// Docks a tile into a slot and swaps out any occupant. For example, with A in slot 2 and B in
	/// slot 0, SelectItem(A,0) sends B to slot 2 and then docks A in 0. If A was in no slot, B
	/// returns to the grid (slot -1).
	/// </summary>
	public void SelectItem(int _iconIndex, int _selectionIndex)
	{
		int oldItemSlot = GetSelectionIndex(m_icons[_iconIndex]);
		
		if(m_selectedIconIndices[_selectionIndex] >= 0)
		{
			int toIndex = oldItemSlot >= 0 ? oldItemSlot : -1;
			
			m_icons[m_selectedIconIndices[_selectionIndex]].DockToSlot(toIndex, true);
			
			if(oldItemSlot >= 0)
				m_selectedIconIndices[oldItemSlot] = m_icons[m_selectedIconIndices[_selectionIndex]].Index;
			
			// Cleared before reassignment, so an occupant sent to the grid leaves no stale entry.
			m_selectedIconIndices[_selectionIndex] = -1;
		}
		else if(oldItemSlot >= 0)
		{
			m_selectedIconIndices[oldItemSlot] = -1;
		}
		
		m_icons[_iconIndex].DockToSlot(_selectionIndex, true);
		m_selectedIconIndices[_selectionIndex] = _iconIndex;

	}
	
	/// <summary>
	/// Clears every slot holding the index, then sends the tile back to its grid place.
	/// </summary>
	public void UnSelectItem(int _iconIndex)
	{
		for(int i = 0; i < m_selectedIconIndices.Length; i++)
		{
			if(m_selectedIconIndices[i] == _iconIndex)
			{
				m_selectedIconIndices[i] = -1;
			}
		}
		
		m_icons[_iconIndex].DockToSlot(-1, true);
	}
	
	/// <summary>
	/// Turns colliders back on, except on picked-up tiles. It clears lastTappedIcon without
	/// dropping it and refreshes the play label. TempDisableControlsFor calls it when its delay
	/// ends.
	/// </summary>
	public void EnableItemDragging()
	{
		foreach (GameIconTile icon in m_icons)
		{
			if(!icon.PickedUp)
				icon.GetComponent<Collider2D>().enabled = true;
		}

		lastTappedIcon = null;
		RefreshPlayButtonText();		
	}
	
	/// <summary>
	/// Any held tile is first returned to its slot or to the grid through DiscardTappedIcon.
	/// </summary>
	public void DisableItemDragging()
	{
		foreach (GameIconTile icon in m_icons)
			icon.GetComponent<Collider2D>().enabled = false;

		if(lastTappedIcon != null){
			DiscardTappedIcon();
		}
	}
	
	/// <summary>
	/// True only when all four slots hold a tile.
	/// </summary>
	public bool IsCurrentSessionValid()
	{
		for (int i = 0; i < m_totalMiniGames; i++)
		{
			if(m_selectedIconIndices[i] < 0)
				return false;
		}
		
		return true;
	}
	
	#endregion
	#region WHEEL CALLBACKS
	
	public void OnPressWheel()
	{
		if (isTouchEnabled)
		{
			m_scrollView.scrollWheelFactor = m_fastSlidingSpeedMultiplier;
			// The coroutine is started by name, so OnReleaseWheel can stop it with the same
			// string.
			StartCoroutine("ScrollingWheelTurbo");
		}
	}
	
	/// <summary>
	/// Not gated on isTouchEnabled. It snaps to the centred page, using +1 because index 0 of
	/// m_iconGridImage is a ghost page.
	/// </summary>
	public void OnReleaseWheel()
	{
		m_scrollView.scrollWheelFactor = 1;
		StopCoroutine("ScrollingWheelTurbo");

		int index = GetCenteredIndexFromPosition();
		currentPage = index;

		m_centerOnChild.CenterOn(m_iconGridImage[index+1], true);
		SetLight(index);
	}
	
	/// <summary>
	/// Runs every frame until stopped. It acts only when the integer part of the scroll x has
	/// changed. For a change of 1 unit, the lerp gives 3.5, which truncates to 3, so speedCounter
	/// is 4. A change of 2 or more gives 2, and a change near 0 gives 5. So the dial alternates
	/// between dial-frm-1 and dial-frm-2 every 2 to 5 moving frames.
	/// </summary>
	private IEnumerator ScrollingWheelTurbo()
	{
		Vector2 currentPosition = m_scrollView.transform.localPosition;
		
		int scrollingWheelCounter = 0;
		int scrollingWheelImage = 0;
		
		while(true) {
			if(((int)currentPosition.x) != (int)m_scrollView.transform.localPosition.x) {
				
				int speedCounter = 7 - (int)Mathf.Lerp(2f, 5f, (Mathf.Abs(currentPosition.x-m_scrollView.transform.localPosition.x)/2));
				if(++scrollingWheelCounter % speedCounter == 0)
					scrollingWheel.spriteName = "dial-frm-" + (++scrollingWheelImage%2+1);
				
				SetLight(GetCenteredIndexFromPosition());
				// One random click clip is played on every frame in which the wheel moves.
				SoundManager.instance.PlaySoundOnce(wheelSounds[UnityEngine.Random.Range(0, wheelSounds.Length)]);
				currentPosition = m_scrollView.transform.localPosition;
			}

			yield return null;
		}
	}
	
	#endregion
	
	#region BTN CALLBACKS

	public void ShuffleButtonTapped()
	{
		if (isTouchEnabled)
		{
			SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
			// The result of GetRandom is applied only if it has exactly four entries. Otherwise
			// SetSelectedMinigames returns at once.
			SetSelectedMinigames(m_availableGames.GetRandom(m_totalMiniGames).ToList<string>());
		}
	}
	
	/// <summary>
	/// Dispatches a Cancel result carrying whatever games are currently in the slots.
	/// </summary>
	public void backBtnTapped()
	{
		if (isTouchEnabled)
		{
			UnegisterButtonHandlers();
			SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
			ZENLALIA.ZENLALIAAnalytics.instance.ExitScene("ChallengeMenuScene");

			HideWithDelay(CustomSessionSetupResultType.Cancel);
		}
	}
	
	/// <summary>
	/// If slots are still empty, shows a notification. If the selection is locked, the vouchers
	/// held for the locked feature decide the response. More than zero vouchers shows a message
	/// with the feature name, the held count and the needed count. Otherwise PremiumContent opens
	/// one upsell panel and anything else opens another. Play is dispatched only when
	/// CanPlaySession passes.
	/// </summary>
	public void PlayButtonTapped()
	{
		if (isTouchEnabled)
		{
			SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

			if(!IsCurrentSessionValid()){
				ActionFactory.CreateShowNotificationPanel(TextManager.Translate("select_challenge_empty_slots"),TextManager.Translate("btnOk")).Execute();
			}
			else
			{
				GameFeature lockedFeature;
				IList<string> selectedGames = SelectedGames;
				if (!PlaySessionUtils.CanPlaySession(selectedGames, PlaySessionMode.CustomWorkout, out lockedFeature))
				{
					IDictionary<GameFeature, int> neededVouchers = PlaySessionUtils.GetNeededVouchersToPlaySession(selectedGames, PlaySessionMode.CustomWorkout);
					int totalVouchers = Application.ServicesByType.GetService<AbstractVoucherMgr>().GetTotalVouchers(lockedFeature);
					if (totalVouchers > 0)
					{
						ActionFactory.CreateShowNotificationPanel(string.Format(TextManager.Translate("select_challenge_need_vouchers"), ZENLALIAConsts.GetFeatureName(lockedFeature), totalVouchers, neededVouchers[lockedFeature]), TextManager.Translate("btnOK")).Execute();
					}
					else if (lockedFeature == GameFeature.PremiumContent)
					{
						ShopActionFactory.CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus.Premium, null, "LockedGameMode", null, null).Execute();
					}
					else
					{
						ShopActionFactory.CreateShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus.Purchase, null, null, null, null, "LockedGameMode", null).Execute();
					}
				}
				else
				{
					HideWithDelay(CustomSessionSetupResultType.Play);
				}
			}
		}		
	}
	
	/// <summary>
	/// Clears all slots, then docks each named tile in order. For each name, the last tile with
	/// that name wins. The first call starts at intro plus fade duration d, and each docked tile
	/// adds the interval t. Four tiles dock at d, d+t, d+2t and d+3t, and controls come back after
	/// d+4t plus the tile animation time. A missing name leaves its slot at -1 and adds no delay.
	/// </summary>
	private void SetSelectedMinigames(List<string> _minigames)
	{
		/// EMBRACE RANDOMNESS
		if(_minigames == null || _minigames.Count !=m_totalMiniGames){
			return;
		}

		float delay = 0;
		float tweenInterval = 0;
		
		if(m_firstTimeShown)
		{

			// Local switch. While it is true, the stagger interval is read for the first showing.
			bool ADD_MULTISTEP_DELAY_ON_INIT = true;
			if(ADD_MULTISTEP_DELAY_ON_INIT)
				tweenInterval = Vars.i.GetFloat("create_session_tile_dock_multistep_interval");
		}

		if(m_firstDescendFlag){
			delay = Vars.i.GetFloat("create_session_panel_intro_anim_dur") + Vars.i.GetFloat("create_session_panel_intro_fade_anim_dur");
			m_firstDescendFlag = false;
		}
		
		for(int i = 0; i < m_totalMiniGames; i++)
		{
			m_selectedIconIndices[i] = -1;
		}
		
		for(int i = 0; i < m_totalMiniGames; i++)
		{
			string currGame = _minigames[i];

			GameIconTile tile = null;
			foreach (GameIconTile icon in m_icons)
			{
				if(icon.gameObject.name == currGame)
				{
					tile = icon;
				}
			}
			
			if(null != tile)
			{
				m_selectedIconIndices[i] = tile.Index;
				tile.DockToSlot(i, true, delay);
				delay += tweenInterval;
			}
		}
		
		// Tiles left out of every slot are sent back to the grid.
		foreach (GameIconTile icon in m_icons)
		{
			if(GetSelectionIndex(icon) < 0)
				UnSelectItem(icon.Index);
		}
		
		float totalAnimTime = delay + Vars.i.GetFloat("create_session_tile_anim_dur");
		TempDisableControlsFor(totalAnimTime);
		Anims.PerformAfterDelay(new Anims.Callback(CheckSessionValidity), this.gameObject, totalAnimTime);

	}
		
	#endregion
	
	#region SHOW/HIDE
	
	/// <summary>
	/// Shows the play and mode buttons only when all four slots are filled. It does not update the
	/// label text.
	/// </summary>
	private void CheckSessionValidity()
	{
		if(IsCurrentSessionValid())
		{
			AnimateRightPanel(true);
		}
		else
		{
			AnimateRightPanel(false);
		}
	}

	private void AnimateButtons(bool _show)
	{
		AnimateRightPanel(_show);
		AnimateLeftPanel(_show);
	}
	
	/// <summary>
	/// Stores the result and notifies immediately. Nothing here waits.
	/// </summary>
	private void HideWithDelay(CustomSessionSetupResultType _result)
	{
		m_result = _result;
		NotifyWithResult();
	}
	
	private void NotifyWithResult()
	{
		if (m_result == CustomSessionSetupResultType.Play) 
		{
			ActionFactory.CreateShowLoadingGears().Execute();
		}

		// The event carries SelectedGames, so a Cancel may send fewer than four IDs.
		DispatchEvent(new CustomSessionSetupResultEvent(m_result, SelectedGames));
	}

	#endregion
	
	#region ANIM PANELS
	
	/// <summary>
	/// If the buttons are shown and the energy cost changed, for example from 1 to 2, it hides them
	/// and restores the label and buttons after one animation duration. An unchanged cost does
	/// nothing. An invalid selection hides the buttons and resets the cost to 0, so the next valid
	/// selection sets the text again.
	/// </summary>
	private void RefreshPlayButtonText()
	{
		if(IsCurrentSessionValid())
		{
			int energyRequired = GetEnergyRequirement();
			if(m_playButtonShown)
			{
				if(m_currentEnergyRequirement != energyRequired)
				{
					//Got new text, need to hide, and then change text, and then show again.
					m_currentEnergyRequirement = energyRequired;
					AnimateRightPanel(false);
					Anims.PerformAfterDelay(new Anims.Callback(SetPlayButtonTextAndShow), this.gameObject, Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur"));
				}
			}
			else
			{
				//Button is hidden, so change text and show it.
				m_currentEnergyRequirement = energyRequired;
				SetPlayButtonTextAndShow();
			}
		}
		else
		{
			AnimateRightPanel(false);
			m_currentEnergyRequirement = 0;
		}
	}

	/// <summary>
	/// Counts selected tiles needing energy, giving 0 to 4. Every slot must be filled, which both
	/// callers check first.
	/// </summary>
	private int GetEnergyRequirement()
	{
		int requiredEnergy = 0;
		for (int i = 0; i < m_totalMiniGames; i++)
		{
			GameIconTile icon = m_icons[m_selectedIconIndices[i]];
			if(icon.NeedsEnergy)
			{
				requiredEnergy += 1;
			}
		}
		return requiredEnergy;
	}

	private void SetPlayButtonText()
	{
		string text = TextManager.Translate ("msgPlayBtn");
		// A cost suffix and a trailing space are added only for a positive cost.
		if(m_currentEnergyRequirement > 0)
		{
			string energyReqPostfix = string.Format(TextManager.Translate("cost_postfix"), m_currentEnergyRequirement);
			text = text + energyReqPostfix + " ";
		}
		m_buttonPlayLbl.text = text;
	}

	private void SetPlayButtonEnergyIcon()
	{
		if(m_currentEnergyRequirement == 0)
		{
			m_buttonPlayEnergySprite.alpha = 0.0f;
		}
		else
		{
			m_buttonPlayEnergySprite.alpha = 1.0f;
		}
	}

	private void SetPlayButtonTextAndShow()
	{
		SetPlayButtonText();
		SetPlayButtonEnergyIcon();
		AnimateRightPanel(true);
	}

	/// <summary>
	/// Showing moves the play panel to half the screen width, then moves the mode panel one
	/// interval later. Hiding reverses the order: the mode panel moves first, then the play panel.
	/// The mode x is scaled by the XHDPI size multiplier. m_playButtonShown is updated at once, not
	/// when the tween ends.
	/// </summary>
	private void AnimateRightPanel(bool _show)
	{
		float delay = 0;
		float interval = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");
		float buttonModeXPosNew = Vars.i.GetFloat("minigame_instructions_mode_button_x");
		float buttonModeXPosOld = Vars.i.GetFloat("minigame_instructions_mode_button_original_x");

		//LEFT BUTTON
		Vector3 newPositionLeft;
		if(_show){
			newPositionLeft = new Vector3(ResolutionHelper.IsLandscape() ? ResolutionHelper.halfScreenWidth :  ResolutionHelper.currentScreenWidth/2f, m_buttonPlayPanel.localPosition.y, m_buttonPlayPanel.localPosition.z);
		} else {
			newPositionLeft = new Vector3(m_buttonPlayOrigXPos, m_buttonPlayPanel.localPosition.y, m_buttonPlayPanel.localPosition.z);

		}

		if(_show)
		{
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(interval, newPositionLeft), Interpolation.type.BackIn), m_buttonPlayPanel, delay);


			Vector3 newPos = m_buttonModePanel.transform.localPosition;
			newPos.x = buttonModeXPosNew * ResolutionHelper.GetSizeMultiplierFromXHDPI();
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(interval, newPos), Interpolation.type.BackIn), m_buttonModePanel, delay + interval);

			m_playModeButton.Enable(true);
		}
		else
		{
			Vector3 newPos = m_buttonModePanel.transform.localPosition;
			newPos.x = buttonModeXPosOld * ResolutionHelper.GetSizeMultiplierFromXHDPI();

			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(interval, newPos), Interpolation.type.BackIn), m_buttonModePanel, delay);
			Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(interval, newPositionLeft), Interpolation.type.BackIn), m_buttonPlayPanel, delay + interval);

			m_playModeButton.Enable(false);

		}

		m_playButtonShown = _show;
	}

	private void AnimateLeftPanel(bool _show)
	{
		float delay = 0;
		float interval = Vars.i.GetFloat("minigame_instructions_blackboard_anim_dur");
		
		//LEFT BUTTON
		Vector3 newPositionLeft;
		if(_show){
			newPositionLeft = new Vector3(ResolutionHelper.IsLandscape() ? -ResolutionHelper.halfScreenWidth : -ResolutionHelper.currentScreenWidth/2f, m_buttonBackPanel.localPosition.y, m_buttonBackPanel.localPosition.z);
		} else {
			newPositionLeft = new Vector3(m_buttonBackOrigXPos, m_buttonBackPanel.localPosition.y, m_buttonBackPanel.localPosition.z);
			
		}

		// EnableTouch is scheduled at the same delay as the move, not after it, and this happens
		// when hiding as well.
		Anims.PerformAfterDelay(new Anims.ActionEase(new Anims.MoveTo(interval, newPositionLeft), Interpolation.type.BackIn), m_buttonBackPanel, delay);
		Anims.PerformAfterDelay(new Anims.Callback(EnableTouch), m_buttonBackPanel, delay);		
	}
	
	#endregion


	#region DISABLE/ENABLE

	public void EnableTouch()
	{
		this.isTouchEnabled = true;
		m_buttonBack.enabled = true;
		m_buttonPlay.enabled = true;
	}

	public void EnableTouch(bool _enable){
		this.isTouchEnabled = _enable;
		m_buttonBack.enabled = _enable;
		m_buttonPlay.enabled = _enable;
	}
	
	/// <summary>
	/// Affects only tile colliders and the held tile. isTouchEnabled is left unchanged. After
	/// _time, EnableItemDragging also refreshes the play label.
	/// </summary>
	private void TempDisableControlsFor(float _time)
	{
		DisableItemDragging();
		Anims.Perform(new Anims.Action[] {new Anims.Delay(_time), new Anims.Callback(EnableItemDragging)}, this.gameObject);
	}


	#endregion
	
	
	/// <summary>
	/// Returns the first slot holding the tile's Index, or -1.
	/// </summary>
	public int GetSelectionIndex(GameIconTile _icon)
	{
		for(int i = 0; i < m_totalMiniGames; i++){

			if(_icon.Index == m_selectedIconIndices[i]){
				return i;
			}
		}
		
		return -1;
	}

	#region JUGGLE TAPPED ICONS

	public void UnTapIcon()
	{
		if (lastTappedIcon != null){
			lastTappedIcon.Drop();
			lastTappedIcon = null;
		}
	}
	
	/// <summary>
	/// Returns the held tile to its grid place before dropping it.
	/// </summary>
	public void UnTapIconInGrid()
	{
		if (lastTappedIcon != null){
			lastTappedIcon.PutInGrid();
			lastTappedIcon.Drop();
			lastTappedIcon = null;
		}
	}
	
	//this is the background of the panel (gets called when tapping in panel)
	public void TapObject(GameObject _tappedSurface)
	{
		// Converts the tap to a slot by quarter widths, measured in this panel's local space with
		// selectedPanel assumed centred on it. With width 800, local x -100 becomes 300/200, which
		// is slot 1. A tap outside the panel width gives a slot outside 0..3.
		if(lastTappedIcon != null){

			float widthOfSelectionPanel = transform.InverseTransformPoint(UICamera.lastWorldPosition).x;
			int index = 0;
			float slotBgWidth = selectedPanel.width / 4f;
			float halfSelectedPanelWidth = selectedPanel.width * 0.5f;
			widthOfSelectionPanel += halfSelectedPanelWidth;

			index = (int)((widthOfSelectionPanel)/slotBgWidth);

			if(_tappedSurface == selectedPanel.gameObject){
				Vector3 tappedPosition = new Vector3(UICamera.lastTouchPosition.x - ResolutionHelper.currentScreenWidth/2f,UICamera.lastTouchPosition.y,-3);
				lastTappedIcon.SetTappedPosition(GetSelectionPosition(index));
				SelectItem(lastTappedIcon.Index, index);
				lastTappedIcon = null;
			} else{

				// A tap outside the selection panel sends a slotted held tile back to the grid, or
				// discards an unslotted one.
				if(GetSelectionIndex(lastTappedIcon) >= 0){
					lastTappedIcon.SetTappedPosition(lastTappedIcon.GridPosition);
					UnSelectItem(lastTappedIcon.Index);
					lastTappedIcon = null;
				} else {
					DiscardTappedIcon();
				}
			}
		}
	}
	/// <summary>
	/// A dragged tile becomes the held tile, so later taps and discards resolve it like a tapped
	/// one.
	/// </summary>
	public void StartDrag(GameIconTile _icon)
	{
		lastTappedIcon = _icon;	
	}

	/// <summary>
	/// With nothing held, the tapped tile is picked up. If another tile is held and that tile sits
	/// in no slot, the held tile goes back to the grid. If the held tile is slotted and the tapped
	/// one is not, the held tile is unselected. If both are slotted, the tapped tile takes the held
	/// tile's slot, and SelectItem moves the held tile into the tapped tile's old slot. Tapping the
	/// held tile again re-docks it, or returns it to the grid.
	/// </summary>
	public void TapIcon(GameIconTile _tappedIcon)
	{
		if(lastTappedIcon != null ) {
			if( lastTappedIcon != _tappedIcon) {
				int lastSelectionIndex = GetSelectionIndex(lastTappedIcon);
				int selectionIndex = GetSelectionIndex(_tappedIcon);
				
				if(lastSelectionIndex < 0) {
					lastTappedIcon.PutInGrid();
					lastTappedIcon.Drop();
					lastTappedIcon = null;
				} else if(lastSelectionIndex >= 0 && selectionIndex < 0) {
					UnSelectItem(lastTappedIcon.Index);
					UnTapIcon();
				} else if(lastSelectionIndex >= 0 && selectionIndex >= 0) {
					_tappedIcon.SetTappedPosition(_tappedIcon.transform.localPosition);
					SelectItem(_tappedIcon.Index, lastSelectionIndex);
					
					UnTapIcon();
				} else {
					_tappedIcon.SetTappedPosition(_tappedIcon.transform.localPosition);
					SelectItem(lastTappedIcon.Index, selectionIndex);
					UnTapIcon();
				}
			} else {
				int selectionIndex = GetSelectionIndex(_tappedIcon);
				if(selectionIndex >= 0)
				{
					Vector3  selectionPosition = GetSelectionPosition(selectionIndex);
					_tappedIcon.SetTappedPosition(selectionPosition);
					SelectItem(_tappedIcon.Index, selectionIndex);
					UnTapIcon();
				} else
				{
					UnTapIconInGrid();
				}
			}
		}
		else
		{
			lastTappedIcon = _tappedIcon;
			_tappedIcon.SetTappedPosition(_tappedIcon.GridPosition);
			_tappedIcon.Pickup(true);
		}
		// The undock sound plays for every tap, whichever branch ran.
		SoundManager.instance.PlaySoundOnce(SND_ID_GAME_ICON_UNDOCKED);
	}
	
	public void FadeFrameIn(int _index)
	{
		m_iconFrames[_index].FadeIn();
	}
	
	public void FadeFrameOut(int _index)
	{
		m_iconFrames[_index].FadeOut();
	}
	
	public void FadeSelectiomFrameIn(int _selectedIndex, string _gameID)
	{
		if(_selectedIndex >= 0)
		{
			m_selectionFrames[_selectedIndex].SelectionFadeIn(_gameID);
		}
	}
	
	/// <summary>
	/// The slot frame fades out only if the slot is empty.
	/// </summary>
	public void FadeSelectiomFrameOut(int _selectedIndex)
	{
		if(m_selectedIconIndices[_selectedIndex] == -1)
		{
			m_selectionFrames[_selectedIndex].SelectionFadeOut();
		}
	}
	
	/// <summary>
	/// Unlike FadeSelectiomFrameOut, this fades the slot frame even though the slot is still
	/// occupied.
	/// </summary>
	public void OnPickup(GameIconTile _icon)
	{
		int selectionIndex = GetSelectionIndex(_icon);
		if(selectionIndex != -1){
			m_selectionFrames[selectionIndex].SelectionFadeOut();
		}
	}

	/// <summary>
	/// Returns the held tile to its own slot by re-docking it, or to the grid if it has none.
	/// </summary>
	public void DiscardTappedIcon()
	{
		if (lastTappedIcon != null) {
			int selectionIndex = GetSelectionIndex(lastTappedIcon);
			if (selectionIndex >= 0) {
				Vector3 selectionPosition = GetSelectionPosition(selectionIndex);
				lastTappedIcon.SetTappedPosition(selectionPosition);
				SelectItem(lastTappedIcon.Index, selectionIndex);
				UnTapIcon();
			} else {
				UnTapIconInGrid();
			}
		}
	}
	
	/// <summary>
	/// Game IDs in slot order, with empty slots skipped, so the list can hold fewer than four
	/// entries.
	/// </summary>
	private IList<string> SelectedGames {
		get {
			List<string> result = new List<string>();
			foreach (int gameIndex in m_selectedIconIndices)
			{
				if (gameIndex < 0)
				{
					continue;
				}

				GameIconTile gameTile = m_icons[gameIndex];
				result.Add(gameTile.GameID);
			}
			return result;
		}
	}

	#endregion
}
