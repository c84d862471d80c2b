/*
 * A draggable minigame icon on a paged grid, which the player moves into the selection slots of a
 * CreateSessionPanel. Initialize names the object after the game id, records its grid position and
 * page, moves a background copy onto the page, and shrinks the icon. A drag lifts the icon into
 * the panel's drag panel, and release asks the panel to select or unselect it. DockToSlot animates
 * the icon to a slot or back to the grid. It ends in Drop or ArrivedHome, which restore depth and
 * scale and re-enable item dragging. The flags m_pickedUp, m_tapped and m_arrivedHome coordinate
 * these paths.
 */
using System;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Perks;
using ZENLALIA.Flow;
using ValleRia.Core;
using ValleRia.Actions;

public class GameIconTile : UIDragDropItem {
	
	const string DOCKED_SOUND = "Sounds/gametile-dock";
	const string DOCKED_SOUND_TOP = "Sounds/gametile-dock-top";
	
	UISprite m_shadow;
	UISprite m_iconSprite;
	UISprite m_bgSprite;
	UISprite m_availabilityBanner;
	
	public AudioClip SND_ID_GAME_ICON_DOCKED;
	public AudioClip SND_ID_GAME_ICON_DOCKED_TOP;
	
	private CreateSessionPanel m_gameSelection;
	
	private Transform m_page;
	private Vector3 m_gridPosition;
	
	private bool m_pickedUp = false;
	/// <summary>
	/// Set by a diagonal pickup. It blocks new drags until Drop clears it.
	/// </summary>
	private bool m_tapped = false;
	private int m_index;
	
	private int m_originalDepth;
	private int m_availabilityOriginalDepth;
	
	private float m_bigScale = 1f;
	private float m_smallScale = 0.9f;
	/// <summary>
	/// Travel speed in local units per second, used for the unscaled travel time.
	/// </summary>
	private float m_travelVel = 1000f;
	
	private bool m_isTappedUp = false;
	/// <summary>
	/// Stays -1 until DockToSlot is given a non-negative slot. A negative slot keeps the last
	/// value.
	/// </summary>
	private int m_selectionIndex = -1;
	private int m_gridPage;
	
	private bool m_arrivedHome = false;
	
	private Vector3 m_tappedPosition;
	
	private bool m_needsEnergy = false;
		
	private bool m_touchEnabled = true;
	
	
	public Vector3 GridPosition {
		get {
			return m_gridPosition;
		}
	}
	
	public bool PickedUp {
		get {
			return m_pickedUp;
		}
	}
	
	public int Index {
		get {
			return m_index;
		}
	}
	
	public void SetTappedPosition(Vector3 _tappedPosition) {
		m_tappedPosition = _tappedPosition;
	}
	
	public bool NeedsEnergy {
		get {
			return m_needsEnergy;
		}
	}
	
	void Awake() {
		LoadSounds();
		// Looks up the children Icon, Shadow, bgIcon and availability_banner, which Initialize
		// needs.
		SetupReferences();
	}
	
	public void Initialize(string _gameId, CreateSessionPanel _selection, Vector3 _pos, int _iconIndex, int _gridPage) {
		
		// GameID returns name, so this assignment is what stores the tile's game id.
		name = _gameId;
		mTrans = transform;
		
		m_gridPage = _gridPage;
		
		m_index = _iconIndex;
		m_iconSprite.spriteName = "simple-240/" + _gameId;
		
		m_originalDepth = m_iconSprite.depth;
		m_availabilityOriginalDepth = m_availabilityBanner.depth;
		
		m_bgSprite.spriteName = "simple-240/" + _gameId;
		// The background sits two depth units below the icon.
		m_bgSprite.depth = m_iconSprite.depth - 2;
		
		m_page = transform.parent;
		m_gameSelection = _selection;
		
		m_shadow.gameObject.SetActive(false);

		transform.localPosition = m_gridPosition = _pos;
		
		// The background is moved onto the page, so it stays at the grid slot while the icon is
		// dragged away.
		m_bgSprite.transform.parent = transform.parent;
		m_bgSprite.ParentHasChanged();
		m_bgSprite.transform.localPosition = m_gridPosition;
		
		Anims.Perform(new Anims.ScaleTo(0.05f, m_smallScale), m_iconSprite);
		RefreshAvailabilitySprite();
	}
	
	private void LoadSounds() {
		SND_ID_GAME_ICON_DOCKED = Resources.Load(DOCKED_SOUND) as AudioClip;
		SND_ID_GAME_ICON_DOCKED_TOP = Resources.Load(DOCKED_SOUND_TOP) as AudioClip;
	}
	
	private void SetupReferences() {
		m_iconSprite = transform.FindChild("Icon").GetComponent<UISprite>();
		m_shadow = m_iconSprite.transform.FindChild("Shadow").GetComponent<UISprite>();
		m_bgSprite = transform.FindChild("bgIcon").GetComponent<UISprite>();
		m_availabilityBanner = m_iconSprite.transform.FindChild("availability_banner").GetComponent<UISprite>();
	}
	
	
	private void AddClickHandler() {
		UIEventTrigger _interaction = gameObject.AddComponent<UIEventTrigger>();
		_interaction.onClick.Add (new EventDelegate (this, "OnClick"));
	}
	
	public void OnClick() {
		m_gameSelection.TapIcon(this);
	}
	
	protected override void OnDragDropStart() {
		
		// A drag begins only when touch is enabled and no diagonal pickup is pending. A drag on an
		// icon that is already lifted drops it instead. Setting mDragging false cancels the drag.
		if (m_touchEnabled && !m_tapped) {
			StatusPanelManager.EnableTouch(false);
			m_gameSelection.EnableTouch(false);
			m_gameSelection.DisableItemDragging();
			
			if (!m_pickedUp) {
				mParent = transform.parent;
				mRoot = NGUITools.FindInParents<UIRoot>(mParent);
				transform.parent = m_gameSelection.dragPanel.transform;
				
				CheckPanelParents();
				
				
				m_gameSelection.StartDrag(this);
				Pickup();
			} else {
				mDragging = false;
				Drop();
			}
		} else {
			mDragging = false;
		}
	}
	
	protected override void OnDragDropMove(Vector2 _delta) {
		transform.localPosition += (Vector3)_delta;
	}
	
	protected override void OnDragDropRelease(GameObject _surface) {
		
		if (m_touchEnabled) {
			StatusPanelManager.EnableTouch(true);
			m_gameSelection.EnableTouch(true);
			
			// Releasing onto the tile itself selects it if it lies inside the selection box.
			// Releasing onto any surface other than the selected panel unselects it. Releasing
			// onto the selected panel selects it.
			if (_surface.GetComponent<GameIconTile>() == this) {
				if (IsInSelectedArea(_surface)) {
					m_gameSelection.SelectItem(m_index);
				} else {
					m_gameSelection.UnSelectItem(m_index);
				}
			} else if (_surface != m_gameSelection.selectedPanel.gameObject) {
				m_gameSelection.UnSelectItem(m_index);
			} else {
				m_gameSelection.SelectItem(m_index);
			}
			
			m_gameSelection.EnableItemDragging();
		}
	}
	
	private bool IsInSelectedArea(GameObject _go) {
		Vector3 _pos = _go.transform.localPosition;
		// The box is x from -260 to 260 and y from 270 to 390 in local units. For example, (0,
		// 300) counts as inside and (0, 400) as outside.
		if (_pos.x >= -260 && _pos.x <= 260 && _pos.y >= 270 && _pos.y <= 390) {
			return true;
		} else {
			return false;
		}
	}
	
	public void Pickup(bool _diagonally = false) {
		m_pickedUp = true;
		// Both depths are offset from the icon's original depth, so the banner stays one above the
		// icon.
		m_iconSprite.depth = m_originalDepth + 22;
		m_availabilityBanner.depth = m_originalDepth + 23;
		m_shadow.gameObject.SetActive(true);
		
		m_bgSprite.gameObject.SetActive(true);
		
		Anims.Perform(new Anims.ScaleTo(0.05f, m_bigScale), m_iconSprite);
		
		// A diagonal pickup marks the tile as tapped and nudges it 10 units left and 10 up.
		if (_diagonally) {
			m_tapped = true;
			Vector3 _slightUp = transform.localPosition + new Vector3(-10, 10, 0);
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(0.05f, _slightUp), Interpolation.type.SineInOut), transform);
		}

		m_gameSelection.OnPickup(this);
	}

	private MinigameAvailabilityReason GetAvailability() {
		return ValleRia.Application.ServicesByType.GetService<IGameAvailabilityHelper>().GetMinigameAvailabilityReason(GameID);
	}
	
	public void RefreshAvailabilitySprite() {
		switch(GetAvailability()){ 
			case MinigameAvailabilityReason.NotAvailable:
			case MinigameAvailabilityReason.Energized:
				// NotAvailable and Energized show the banner and mark the tile as needing energy;
				// every other reason hides it.
				m_availabilityBanner.alpha = 1;
				m_needsEnergy = true;
				break;
			default:
				m_availabilityBanner.alpha = 0;
				m_needsEnergy = false;
				break;
		}
	}

	public void DockToSlot(int _slotIndex, bool _doAnimate) {
		DockToSlot(_slotIndex, _doAnimate, 0.0f);
	}
	
	public void DockToSlot(int _slotIndex, bool _doAnimate, float _seconds) {
		if (_slotIndex >= 0) {
			m_selectionIndex = _slotIndex;
		}
		
		float seconds = 0;
		
		// A negative slot means returning to the grid position, divided here by the XHDPI
		// multiplier. It is multiplied back further down only in the HD version.
		Vector3 _pos = (_slotIndex < 0) ? m_gridPosition / ResolutionHelper.GetSizeMultiplierFromXHDPI() : m_gameSelection.GetSelectionPosition(_slotIndex);

		if (_doAnimate) {
			Pickup();
			
			if (_slotIndex >= 0) {
				transform.parent = m_gameSelection.selectedPanel.transform;
			} else {
				// see where we are on the game selector and where we came from!
				// this is a bit of a hack to make icons slide properly when dragging back
				bool fromOtherPage = m_gameSelection.CurrentPage != m_gridPage;
				if (fromOtherPage) {
					int pageDif = m_gameSelection.CurrentPage-m_gridPage;
					// Shifts by 578 units per page of difference. For example, current page 2 and
					// grid page 0 give x -= 1156.
					_pos.x -= pageDif * 578;
				}
			}
			
			
			CheckPanelParents();
			
			// calculate the travel time based on the distance, let it have a max anim distance
			float _distance = Vector2.Distance(_pos, transform.localPosition);
			
			seconds = (_distance / m_travelVel);
			float _maxAnimTime = Vars.i.GetFloat("create_session_tile_anim_dur");
			float _maxTravel = Vars.i.GetFloat("create_session_travel_max");
			
			// The duration scales with distance up to the maximum travel and is capped beyond it.
			// For example, with a maximum travel of 600 and a maximum duration of 0.4, a distance
			// of 300 takes 0.2 seconds. Without _doAnimate, seconds stays 0 and the tile moves at
			// once.
			if (_distance > _maxTravel) { 
				seconds = _maxAnimTime;
			} else {
				seconds = _maxAnimTime * (_distance/_maxTravel);	
			}
		}
		
		Anims.Action action;
		
		if (_slotIndex >= 0) {
			action = new Anims.Callback(Drop);
		} else {
			action = new Anims.Callback(ArrivedHome);
		}
		
		// Stops any running animation on this object, so the new sequence does not compete with
		// it.
		Anims.Cancel(gameObject);
		
		if (ResolutionHelper.IsHdVersion() && _slotIndex < 0) {
			_pos *= ResolutionHelper.GetSizeMultiplierFromXHDPI();
		}
			
		// The sequence waits _seconds, moves, and then calls Drop for a slot or ArrivedHome for
		// the grid.
		Anims.Perform(new Anims.Action[] { new Anims.Delay(_seconds), 
		              new Anims.ActionEase(new Anims.MoveTo(seconds, _pos), Interpolation.type.SineInOut),
		              action }, transform);
	}
	
	public void Drop() {
		Anims.Perform(new Anims.ScaleTo(0.05f, m_smallScale), m_iconSprite);
		m_iconSprite.depth = m_originalDepth;
		m_availabilityBanner.depth = m_availabilityOriginalDepth;
		
		
		m_shadow.gameObject.SetActive(false);
		
		GetComponent<Collider2D>().enabled = true;
		
		// The background is hidden only when the icon is back on its page.
		if (transform.parent == m_page) {
			m_bgSprite.gameObject.SetActive(false);
		}
		
		if (m_gameSelection.GetSelectionIndex(this) >= 0) {
			m_gameSelection.FadeSelectiomFrameIn(m_selectionIndex, GameID);
			SoundManager.instance.PlaySoundOnce(SND_ID_GAME_ICON_DOCKED);
		} else {
			SoundManager.instance.PlaySoundOnce(SND_ID_GAME_ICON_DOCKED);
		}
		
		m_pickedUp = false;
		
		// m_arrivedHome is consumed here, so a return to the grid skips the second frame fade. A
		// drop after a diagonal tap skips it as well.
		if (m_arrivedHome) {
			m_arrivedHome = false;
		} else if (!m_tapped) {
			// we didn't arrived back in the grid
			m_gameSelection.FadeSelectiomFrameIn(m_selectionIndex, GameID);
		}
		
		m_tapped = false;
		
		m_gameSelection.EnableItemDragging();
	}
	
	public void PutInGrid() {
		// Converts the stored grid position by the XHDPI multiplier, as ArrivedHome does.
		transform.localPosition = m_gridPosition * ResolutionHelper.GetSizeMultiplierFromXHDPI();
	}
	
	public string GameID {
		get {
			return name;
		}
	}
	
	private void CheckPanelParents() {

		// The sprites are told that their parent changed after each reparenting.
		m_iconSprite.ParentHasChanged();
		m_shadow.ParentHasChanged();
		m_availabilityBanner.ParentHasChanged();
	}
	
	private void ArrivedHome() {
		// Reparents to the page if needed, snaps to the scaled grid position, and sets
		// m_arrivedHome before Drop reads it.
		if (transform.parent != m_page) {
			transform.parent = m_page;
			CheckPanelParents();
		}
		
		m_arrivedHome = true;
		transform.localPosition = m_gridPosition * ResolutionHelper.GetSizeMultiplierFromXHDPI();
		
		Drop();
	}
	
	public void EnableTouch(bool _enable) {
		m_touchEnabled = _enable;
	}
}
