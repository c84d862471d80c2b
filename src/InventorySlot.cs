/*
 * Drives one inventory socket through three looks: locked behind a crate, unlocked and empty, or
 * equipped with a perk whose head sprite shows through an opening aperture. Initialize must run
 * before anything else, because it stores the owning PetbotPanel, finds child widgets by name,
 * hooks the touch handler, reads eases and durations from Vars and fixes the crate and head poses.
 * Equip, SetLock and SetUnlock either snap to a state through SetState or animate through
 * MoveToState. Animated moves between Locked and Equipped pass through Unlocked using delayed
 * callbacks. m_currentState is only written once a snap or animation step finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventorySlot : MonoBehaviour
{
	/// <summary>
	/// Locked keeps the crate closed over the slot, Unlocked slides the crate up with the aperture
	/// shut and the head small, and Equipped also opens the aperture and shows the head at full
	/// scale.
	/// </summary>
	public enum State
	{
		Locked,
		Unlocked,
		Equipped
	}

	private const string SND_INV_GRATE_UP = "SND_INV_GRATE_UP";
	private const string SND_INV_SLOT_OPEN = "SND_INV_SLOT_OPEN";
	private const string SND_INV_SLOT_CLOSE = "SND_INV_SLOT_CLOSE";

	/// <summary>
	/// The aperture sprites are taken from children 1 to 5 of the unlocked panel, so child 0 is
	/// never part of the aperture.
	/// </summary>
	private const int NUM_APERTURES = 5;
	/// <summary>
	/// GetHeadSpriteName joins this prefix, the perk ID and "_small", so perk ID "x" gives sprite
	/// "head-x_small".
	/// </summary>
	private const string HEAD_PREFIX = "head-";

	private UISprite m_petBotHead;
	private UIPanel m_slotUnlocked;
	private UIPanel m_slotLocked;
	private UISprite m_crate;
	private UIButton m_button;
	private BoxCollider2D m_collider;

	private Aperture m_aperture;

	private PetbotPanel m_petbotPanel;

	/// <summary>
	/// The open crate sits 120 units above the closed one, and MoveTo animations slide between
	/// these two positions.
	/// </summary>
	private Vector3 m_openCratePosition;
	private Vector2 m_closedCratePosition;
	/// <summary>
	/// Hidden is 0.75 and shown is 1, and the head animations pass only the x component as a
	/// uniform scale target.
	/// </summary>
	private Vector3 m_hiddenPetbotHeadScale;
	private Vector3 m_shownPetbotHeadScale;

	/// <summary>
	/// This keeps the last settled state until a snap or delayed callback updates it, so each
	/// MoveTo call branches on where the slot last settled rather than where it is heading.
	/// </summary>
	private State m_currentState;
	/// <summary>
	/// Equip sets this before any animation runs, and it is cleared to empty when Locked or
	/// Unlocked settles.
	/// </summary>
	private string m_perkID;

	private Interpolation.type m_crateSlideEase;
	private float m_crateTime;
	private Interpolation.type m_headScaleEase;
	private float m_headTime;

	// Properties
	public State CurrentState
	{
		get { return m_currentState; }
	}

	public string PerkID
	{
		get { return m_perkID; }
	}

	// Interface
	public void Initialize(PetbotPanel _petbotPanel)
	{
		m_petbotPanel = _petbotPanel;
		SetupReferences();
		SetupHandlers();
		SetupVariables();
		SetupPositions();
	}

	// Implementation
	private void SetupReferences()
	{
		m_petBotHead = transform.FindChild("petbot_head").GetComponent<UISprite>();
		m_slotUnlocked = transform.FindChild("inventory-slot_unlocked").GetComponent<UIPanel>();
		m_slotLocked = transform.FindChild("inventory-slot_locked").GetComponent<UIPanel>();
		m_crate = m_slotLocked.transform.FindChild("crate").GetComponent<UISprite>();
		m_button = GetComponent<UIButton>();
		m_collider = GetComponent<BoxCollider2D>();

		List<UISprite> apertureEntrySprites = new List<UISprite>();
		for (int i = 0; i < NUM_APERTURES; ++i)
		{
			// Child index i + 1 skips the first child, so the unlocked panel needs at least six
			// children or GetChild fails.
			apertureEntrySprites.Add(m_slotUnlocked.transform.GetChild(i + 1).GetComponent<UISprite>());
		}
		m_aperture = new Aperture(apertureEntrySprites);
	}

	private void SetupHandlers()
	{
		// EventDelegate binds to OnTouched by its method name, so renaming that method breaks the
		// touch handler.
		EventDelegate handler = new EventDelegate(this, "OnTouched");
		m_button.onTouchOff.Add(handler);
	}

	private void SetupVariables()
	{
		// Enum.Parse throws if the string from Vars is not a name in Interpolation.type.
		m_crateSlideEase = (Interpolation.type) System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_panel_crate_slide_ease"));
		m_headScaleEase = (Interpolation.type) System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_panel_head_scale_ease"));

		m_crateTime = Vars.i.GetFloat("petbot_panel_crate_time");
		m_headTime = Vars.i.GetFloat("petbot_panel_head_time");
	}

	private void SetupPositions()
	{
		m_openCratePosition = new Vector3(0, 120, 0);
		m_closedCratePosition = new Vector3(0, 0, 0);
		m_hiddenPetbotHeadScale = new Vector3(0.75f, 0.75f, 1);
		m_shownPetbotHeadScale = Vector3.one;
	}

	/// <summary>
	/// Opens an information panel for the current perk as a child of the owning PetbotPanel and
	/// reports it to analytics with the source "InventorySocket". Only Equipped enables the
	/// collider, so touches are expected only in that state.
	/// </summary>
	private void OnTouched()
	{
		GameObject panelPrefab = Resources.Load<GameObject>("Prefabs/Panels/PetbotInformationPanel");
		MonoBehaviour scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
		GameObject sceneObject = scene.gameObject;

		GameObject panelInstance = NGUITools.AddChild(m_petbotPanel.gameObject, panelPrefab);

		PetbotInformationPanel panel = panelInstance.GetComponent<PetbotInformationPanel>();
		panel.Initialize(m_perkID, m_petbotPanel);

		ZENLALIA.ZENLALIAAnalytics.instance.ShowPetbotInfoPanel(m_perkID, "InventorySocket");
	}

	/// <summary>
	/// This snaps the slot to a state without animation, and values outside the three cases do
	/// nothing.
	/// </summary>
	private void SetState(State _state)
	{
		switch (_state)
		{
			case State.Locked:
				SetLocked();
			break;

			case State.Unlocked:
				SetUnlocked();
			break;

			case State.Equipped:
				SetEquipped();
			break;
		}
	}

	/// <summary>
	/// Locked and Unlocked differ here only in crate position and in the state stored; both clear
	/// the perk and disable touch.
	/// </summary>
	private void SetLocked()
	{
		m_crate.transform.localPosition = m_closedCratePosition;
		m_petBotHead.transform.localScale = m_hiddenPetbotHeadScale;
		m_aperture.CloseImmediately();

		m_currentState = State.Locked;
		m_perkID = string.Empty;
		m_collider.enabled = false;
	}

	private void SetUnlocked()
	{
		m_crate.transform.localPosition = m_openCratePosition;
		m_petBotHead.transform.localScale = m_hiddenPetbotHeadScale;
		m_aperture.CloseImmediately();

		m_currentState = State.Unlocked;
		m_perkID = string.Empty;
		m_collider.enabled = false;
	}

	/// <summary>
	/// This leaves m_perkID as Equip set it just before.
	/// </summary>
	private void SetEquipped()
	{
		m_crate.transform.localPosition = m_openCratePosition;
		m_petBotHead.transform.localScale = m_shownPetbotHeadScale;
		m_aperture.Open();

		m_currentState = State.Equipped;
		m_collider.enabled = true;
	}

	private void MoveToState(State _state)
	{
		switch (_state)
		{
			case State.Locked:
				MoveToLocked();
			break;

			case State.Unlocked:
				MoveToUnlocked();
			break;

			case State.Equipped:
				MoveToEquipped();
			break;
		}
	}

	/// <summary>
	/// From Unlocked this slides the crate shut and settles after m_crateTime. From Equipped it
	/// first closes the aperture and hides the head, then after AnimDur it runs the crate step. If
	/// the slot is already Locked, nothing happens.
	/// </summary>
	private void MoveToLocked()
	{
		if (m_currentState == State.Unlocked)
		{
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_crateTime, m_closedCratePosition), m_crateSlideEase), m_crate.gameObject);
			Anims.PerformAfterDelay(new Anims.Callback(() => {
				m_currentState = State.Locked;
				m_perkID = string.Empty;
				m_collider.enabled = false;
			}), gameObject, m_crateTime);
		}
		else if (m_currentState == State.Equipped)
		{
			m_aperture.Close();
			HidePetbotHead();

			Anims.PerformAfterDelay(new Anims.Callback(() => {
				// Writing Unlocked before the recursive call sends that call into the crate branch
				// instead of repeating this one.
				m_currentState = State.Unlocked;
				MoveToLocked();
			}), gameObject, m_aperture.AnimDur);
		}
	}

	/// <summary>
	/// The settle callback at the end runs for every starting state, including Unlocked itself, and
	/// it always waits m_crateTime, even when only the aperture closes.
	/// </summary>
	private void MoveToUnlocked()
	{
		if (m_currentState == State.Locked)
		{
			// The grate sound is started through a delayed callback with zero delay rather than
			// directly.
			Anims.PerformAfterDelay(new Anims.Callback(() => {
				ZENLALIA.Flow.ActionFactory.CreatePlaySound(SND_INV_GRATE_UP, false).Execute();
			}), gameObject, 0f);

			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_crateTime, m_openCratePosition), m_crateSlideEase), m_crate.gameObject);
		}
		else if (m_currentState == State.Equipped)
		{
			m_aperture.Close();
			HidePetbotHead();

			ZENLALIA.Flow.ActionFactory.CreatePlaySound(SND_INV_SLOT_CLOSE, false).Execute();
		}

		Anims.PerformAfterDelay(new Anims.Callback(() => {
			m_collider.enabled = false;
			m_currentState = State.Unlocked;
			m_perkID = string.Empty;
		}), gameObject, m_crateTime);
	}

	/// <summary>
	/// From Locked this slides the crate open, then marks Unlocked and recurses. From Unlocked it
	/// opens the aperture and fades the head in, then after AnimDur it enables touch and plays the
	/// perk sound. If the slot is already Equipped, nothing animates, although Equip has already
	/// swapped the perk and sprite.
	/// </summary>
	private void MoveToEquipped()
	{
		if (m_currentState == State.Unlocked)
		{
			ZENLALIA.Flow.ActionFactory.CreatePlaySound(SND_INV_SLOT_OPEN, false).Execute();

			m_aperture.Open();
			ShowPetbotHead();

			Anims.PerformAfterDelay(new Anims.Callback(() => {
				m_currentState = State.Equipped;
				m_collider.enabled = true;

				// m_perkID is read when the callback fires, so a newer Equip call made before then
				// decides which sound plays.
				ZENLALIA.Flow.ActionFactory.CreatePlayPetbotSound(m_perkID, false).Execute();
			}), gameObject, m_aperture.AnimDur);
		}
		else if (m_currentState == State.Locked)
		{
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_crateTime, m_openCratePosition), m_crateSlideEase), m_crate.gameObject);

			Anims.PerformAfterDelay(new Anims.Callback(() => {
				m_currentState = State.Unlocked;
				MoveToEquipped();
			}), gameObject, m_crateTime);
		}
	}

	private void ShowPetbotHead()
	{
		// Alpha is reset to zero so the fade always starts from invisible, while the scale
		// animates from whatever the head currently has.
		m_petBotHead.alpha = 0;
		Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(m_headTime, m_shownPetbotHeadScale.x), m_headScaleEase), m_petBotHead.gameObject);
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_headTime, 1.0f), m_headScaleEase), m_petBotHead.gameObject);
	}

	private void HidePetbotHead()
	{
		Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(m_headTime, m_hiddenPetbotHeadScale.x), m_headScaleEase), m_petBotHead.gameObject);
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_headTime, 0.0f), m_headScaleEase), m_petBotHead.gameObject);
	}

	// Interface
	public void Equip(string _perkID, bool _animated = false)
	{
		// The perk and sprite are set before the transition so the head is already correct when it
		// scales and fades in.
		m_perkID = _perkID;
		m_petBotHead.spriteName = GetHeadSpriteName(_perkID);

		if (_animated)
		{
			MoveToState(State.Equipped);
		}
		else
		{
			SetState(State.Equipped);
		}
	}

	public void SetLock(bool _animated = false)
	{
		if (_animated)
		{
			MoveToState(State.Locked);
		}
		else
		{
			SetState(State.Locked);
		}
	}

	public void SetUnlock(bool _animated = false)
	{
		if (_animated)
		{
			MoveToState(State.Unlocked);
		}
		else
		{
			SetState(State.Unlocked);
		}
	}

	// Misc
	private string GetHeadSpriteName(string _perkID)
	{
		// For example, perk ID "x" produces "head-x_small".
		return HEAD_PREFIX + _perkID + "_small";
	}
}
