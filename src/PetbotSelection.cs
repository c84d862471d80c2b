/*
 * Drives one perk icon in the petbot grid: Initialize stores the perk ID and providers, finds
 * child widgets by fixed names, reads timing and easing settings from Vars and hooks the touch
 * handler, and SetupState must then be called to choose a look. SetupState either runs the unlock
 * path, which can play a one-time glass slide tracked by a stored flag, or applies a fixed look
 * through SetState. Each look sets the sprite scale, eye and glass alpha, rank text, rank badge
 * sprite and the XP fill. Perk status comes from the PerkStateHelper service on every query, and
 * an eye fade loop reschedules itself on this object until it is cancelled or its condition fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ValleRia.PersistentStorage;

public class PetbotSelection : MonoBehaviour
{
	//CONST
	private const float	SMALL_SCALE = 0.96f;
	/// <summary>
	/// Glass opacity in the locked look; the unlock path sets the glass to 0 or slides it away
	/// instead.
	/// </summary>
	private const float GLASS_ALPHA = 0.89f;

	/// <summary>
	/// Sound ID played when the glass slides off on first unlock.
	/// </summary>
	private const string SND_GLASS_COVER = "SND_GLASS_COVER";

	//Fields
	private UIPanel m_petBotPanel = null;
	private UISprite m_levelFill = null;
	private UISprite m_petbotFrame = null;
	private UISprite m_petbotGlass = null;
	private UISprite m_petbotSprite = null;
	private UISprite m_petbotEyes = null;
	private UILabel m_petbotName = null;
	private UISprite m_rankStatusSprite = null;
	private UILabel m_currentLankLbl = null;
	private UIButton m_button = null;	

	/// <summary>
	/// Uniform SMALL_SCALE vector built in SetupVariables; the locked look shrinks the sprite to
	/// it, and every other look restores Vector3.one.
	/// </summary>
	private Vector3 m_smallSpriteScale = Vector3.zero;

	/// <summary>
	/// Last look applied; set by each Set method and by MoveToUnlockState, and used to index
	/// m_stateRankSprites in the locked, upgraded and equipped looks.
	/// </summary>
	private State m_currentState = State.NoState;

	/// <summary>
	/// Target alpha of the next eye fade, flipped between 0 and 1 by AnimateEyes.
	/// </summary>
	private float m_eyesToAlpha = 0.0f;
	private float m_eyesFadeTime = 0.0f;
	private Interpolation.type m_eyesFadeEase = Interpolation.type.Linear;

	private float m_glassSlideTime = 0.0f;
	private Interpolation.type m_glassSlideEase = Interpolation.type.Linear;

	private string m_perkID = null;
	private PetbotPanel m_petbotPanel = null;
	private ZENLALIA.Perks.IPerkInfo m_perkInfo = null;
	private ZENLALIA.Perks.IPerkStateProvider m_stateProvider = null;
	private ZENLALIA.Perks.IPerkInfoProvider m_infoProvider = null;

	private bool m_glassSlided = false;

	/// <summary>
	/// Maps each look to its rank badge sprite; NoState has no entry, so indexing with it would
	/// throw KeyNotFoundException.
	/// </summary>
	private IDictionary<State, string> m_stateRankSprites = null;

	//Properties
	public string PerkID { get { return m_perkID; } }

	//States
	public enum State
	{
		NoState,
		Locked,
		AvailableToUnlock,
		Upgraded,
		Equipped
	}

	//Methods
	public void Initialize(string _perkID, PetbotPanel _petbotPanel, ZENLALIA.Perks.IPerkStateProvider _stateProvider, ZENLALIA.Perks.IPerkInfoProvider _infoProvider)
	{
		//Store info
		m_perkID			= _perkID;
		m_petbotPanel		= _petbotPanel;
		m_stateProvider		= _stateProvider;
		m_infoProvider		= _infoProvider;

		GetPerkInfo(_perkID);

		// SetupReferences must run before SetupSpriteEyes and SetupHandler, which use the widgets
		// and button it finds; SetupState is not called here and depends on the dictionary built
		// by SetupVariables.
		SetupReferences();
		SetupVariables();
		SetupSpriteEyes();
		SetupHandler();
	}

	private ZENLALIA.Perks.IPerkInfo GetPerkInfo(string _perkID)
	{
		ZENLALIA.Perks.IPerkInfo perkInfo = m_infoProvider.GetItem(_perkID);

		return perkInfo;
	}

	private void SetupReferences()
	{
		// FindChild returns null for a missing child, so a renamed node in the prefab fails here
		// with a NullReferenceException.
		m_petBotPanel = transform.FindChild("petbot-panel").GetComponent<UIPanel>();

		Transform panelTransform = m_petBotPanel.transform;

		m_levelFill 		= panelTransform.FindChild("petbot-level-fill").GetComponent<UISprite>();
		m_petbotFrame		= panelTransform.FindChild("petbot-frame").GetComponent<UISprite>();
		m_petbotGlass 		= panelTransform.FindChild("petbot-glass").GetComponent<UISprite>();
		m_petbotSprite 		= panelTransform.FindChild("petbot-sprite").GetComponent<UISprite>();
	
		// The eyes are nested under the sprite and the rank label under the rank badge, so these
		// lookups depend on the earlier ones.
		m_petbotEyes 		= m_petbotSprite.transform.FindChild("petbot-eyes").GetComponent<UISprite>();
		m_petbotName 		= panelTransform.FindChild("petbot_name").GetComponent<UILabel>();
		m_rankStatusSprite 	= panelTransform.FindChild("rank_status").GetComponent<UISprite>();
		m_currentLankLbl 	= m_rankStatusSprite.transform.FindChild("current-rank_lbl").GetComponent<UILabel>();
		m_button 			= GetComponent<UIButton>();
	}

	private void SetupVariables()
	{
		m_smallSpriteScale = new Vector3(SMALL_SCALE, SMALL_SCALE, SMALL_SCALE);

		m_stateRankSprites = new Dictionary<State, string>();

		m_stateRankSprites.Add(State.Locked, "PetbotsPanel/rank_locked");
		m_stateRankSprites.Add(State.AvailableToUnlock, "PetbotsPanel/rank_unlocked");
		m_stateRankSprites.Add(State.Upgraded, "PetbotsPanel/rank_upgraded");
		m_stateRankSprites.Add(State.Equipped, "PetbotsPanel/rank_upgraded");

		m_eyesFadeTime 		= Vars.i.GetFloat("petbot_eyes_fade_time");
		// Enum.Parse throws if the configured string is not an Interpolation.type name, which
		// aborts Initialize.
		m_eyesFadeEase 		= (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_eyes_fade_ease"));
		m_glassSlideTime 	= Vars.i.GetFloat("petbot_glass_slide_time");
		m_glassSlideEase 	= (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_glass_slide_ease"));
	}

	private void SetupSpriteEyes()
	{
		string smallSpriteSuffix = "_small";
		string eyesSpritePrefix = "eyes-";

		// For a perk ID such as abc, the body sprite becomes abc_small and the eyes sprite
		// eyes-abc_small.
		m_petbotSprite.spriteName = m_perkID + smallSpriteSuffix;
		m_petbotEyes.spriteName = eyesSpritePrefix + m_perkID + smallSpriteSuffix;
	}

	private void SetupHandler()
	{
		// The callback is bound by method name, so renaming OnTouched breaks the touch handler
		// without a compile error.
		EventDelegate onTouchOffCallback = new EventDelegate(this, "OnTouched");
		m_button.onTouchOff.Add(onTouchOffCallback);
	}

	private void OnTouched()
	{
		var petbotPanelGO = Resources.Load<GameObject>("Prefabs/Panels/PetbotInformationPanel");
		var uiContainer = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
		var currentSceneGO = uiContainer.gameObject;
		// The information panel is parented under the owning PetbotPanel rather than under this
		// icon, then initialized with the same perk and panel.
		var petbotPanel = NGUITools.AddChild(m_petbotPanel.gameObject, petbotPanelGO).GetComponent<PetbotInformationPanel>();
		petbotPanel.Initialize(m_perkID, m_petbotPanel);

		ZENLALIA.ZENLALIAAnalytics.instance.ShowPetbotInfoPanel(m_perkID, "PetbotIcon");
	}

	public void SetupState()
	{
		// The unlock path runs when the perk already has a rank, or when it meets every unlock
		// requirement and is not at max rank; otherwise a fixed look is chosen below.
		bool isPerkRanked = StateHelper.IsPerkRanked(m_perkID) || (StateHelper.PerkMeetsAllUnlockRequirements(m_perkID) && !IsPerkOnMaxRank(m_perkID));
		if(isPerkRanked)
		{
			MoveToUnlockState();
		}
		else
		{
			if(IsRanked(m_perkID))
			{
				if(IsEquipped(m_perkID))
				{
					SetState(State.Equipped);
				}
				else if(IsUpgraded(m_perkID))
				{
					SetState(State.Upgraded);
				}
			}
			else
			{
				// Reached for a perk that has no rank and is not ready to unlock.
				SetState(State.Locked);
			}
		}
	}

	private void SetState(State _state)
	{
		switch(_state)
		{
			case State.Locked:
				SetLocked();
				break;
			case State.AvailableToUnlock:
				SetAvailableToUnlock();
				break;
			case State.Upgraded:
				SetUpgraded();
				break;
			case State.Equipped:
				SetEquipped();
				break;
			default:
				break;
		}
	}

	private void SetLocked()
	{
		float currentPercentage = GetXPToLevelPercentage(m_perkID);
		// Shrinks the sprite and covers it with semi-opaque glass; the fill still shows progress
		// toward the next rank's unlock level.
		m_petbotSprite.transform.localScale = m_smallSpriteScale;
		m_petbotEyes.alpha = 0.0f;
		m_petbotGlass.alpha = GLASS_ALPHA;
		m_currentLankLbl.text = string.Empty;
		m_levelFill.fillAmount = currentPercentage;
		m_currentState = State.Locked;
		m_rankStatusSprite.spriteName = m_stateRankSprites[m_currentState];

		StopEyesAnimation();
	}

	private void SetAvailableToUnlock()
	{
		float currentPercentage = GetXPToLevelPercentage(m_perkID);
		int currentRank = m_stateProvider.GetOwnedPerkRank(m_perkID);
		m_petbotSprite.transform.localScale = Vector3.one;
		m_petbotEyes.alpha = 0.0f;
		m_petbotGlass.alpha = 0.0f;
		// A ranked perk shows its rank number and XP progress under the upgraded badge; an
		// unranked one shows a full bar under the unlocked badge.
		if(IsRanked(m_perkID))
		{
			m_currentLankLbl.text = currentRank.ToString();
			m_levelFill.fillAmount = currentPercentage;
			m_rankStatusSprite.spriteName = m_stateRankSprites[State.Upgraded];
		}
		else
		{
			m_currentLankLbl.text = string.Empty;
			m_levelFill.fillAmount = 1.0f;
			m_rankStatusSprite.spriteName = m_stateRankSprites[State.AvailableToUnlock];
		}

		m_levelFill.color = Color.white;
		m_currentState = State.AvailableToUnlock;

		// Stopping first keeps a second fade loop from starting alongside one that is already
		// running.
		StopEyesAnimation();
		CheckBeginEyesAnimation();
	}

	private void MoveToUnlockState()
	{
		StopEyesAnimation();

		float currentPercentage = GetXPToLevelPercentage(m_perkID);
		int currentRank = m_stateProvider.GetOwnedPerkRank(m_perkID);

		// The glass slides only while the flag is absent; recording it first means later calls
		// skip straight to hiding the glass.
		if(ShouldSlideGlass(m_perkID))
		{
			SetGlassSlidedFlag(m_perkID);

			// Applies the locked look as the starting frame for the slide; the scale, eyes, labels
			// and state set below override it, leaving only the glass and its slide.
			SetState(State.Locked);
			SlideGlass();

			var soundAction = ZENLALIA.Flow.ActionFactory.CreatePlaySound(SND_GLASS_COVER, false);
			soundAction.Execute();
		}
		else
		{
			m_petbotGlass.alpha = 0.0f;
		}		

		m_petbotSprite.transform.localScale = Vector3.one;

		// Unlike SetAvailableToUnlock, this path keeps the eyes fully visible when the perk is
		// equipped.
		if(IsEquipped(m_perkID))
		{
			m_petbotEyes.alpha = 1.0f;
		}
		else
		{
			m_petbotEyes.alpha = 0.0f;
		}

		if(IsRanked(m_perkID))
		{
			m_currentLankLbl.text = currentRank.ToString();
			m_levelFill.fillAmount = currentPercentage;
			m_rankStatusSprite.spriteName = m_stateRankSprites[State.Upgraded];
		}
		else
		{
			m_currentLankLbl.text = string.Empty;
			m_levelFill.fillAmount = 1.0f;
			m_rankStatusSprite.spriteName = m_stateRankSprites[State.AvailableToUnlock];
		}

		m_levelFill.color = Color.white;
		// Recorded as AvailableToUnlock even when the perk is already ranked or equipped.
		m_currentState = State.AvailableToUnlock;

		CheckBeginEyesAnimation();
	}

	private void SetUpgraded()
	{
		float currentPercentage = GetXPToLevelPercentage(m_perkID);
		int currentRank = m_stateProvider.GetOwnedPerkRank(m_perkID);
		m_petbotSprite.transform.localScale = Vector3.one;
		m_petbotEyes.alpha = 0.0f;
		m_petbotGlass.alpha = 0.0f;
		m_currentLankLbl.text = currentRank.ToString();
		m_levelFill.fillAmount = currentPercentage;
		m_levelFill.color = Color.white;
		m_currentState = State.Upgraded;
		m_rankStatusSprite.spriteName = m_stateRankSprites[m_currentState];

		StopEyesAnimation();
	}

	private void SetEquipped()
	{
		float currentPercentage = GetXPToLevelPercentage(m_perkID);
		int currentRank = m_stateProvider.GetOwnedPerkRank(m_perkID);
		m_petbotSprite.transform.localScale = Vector3.one;
		// The equipped look is the only fixed look with the eyes fully shown, and no fade loop
		// follows it.
		m_petbotEyes.alpha = 1.0f;
		m_petbotGlass.alpha = 0.0f;
		m_currentLankLbl.text = currentRank.ToString();
		m_levelFill.fillAmount = currentPercentage;
		m_levelFill.color = Color.white;
		m_currentState = State.Equipped;
		m_rankStatusSprite.spriteName = m_stateRankSprites[m_currentState];

		StopEyesAnimation();
	}

	//Utilities
	private void CheckBeginEyesAnimation()
	{
		if(ShouldAnimateEyes)
		{
			// Starts at 1 so that AnimateEyes flips it to 0: the first fade goes to 0, the next to
			// 1, and so on every m_eyesFadeTime seconds.
			m_eyesToAlpha = 1.0f;
			AnimateEyes();
		}
	}

	private void AnimateEyes()
	{
		if(ShouldAnimateEyes)
		{
			m_eyesToAlpha = m_eyesToAlpha == 1.0f ? 0.0f : 1.0f;
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_eyesFadeTime, m_eyesToAlpha), m_eyesFadeEase), m_petbotEyes.gameObject);
			// Reschedules itself on this object after one fade time; the loop ends once
			// ShouldAnimateEyes turns false or StopEyesAnimation cancels it.
			Anims.PerformAfterDelay(new Anims.Callback(AnimateEyes), this.gameObject, m_eyesFadeTime);
		}
	}

	private bool ShouldAnimateEyes
	{
		get
		{
			// Checked again on every loop step, so a perk that reaches max rank stops fading at
			// the next step.
			return StateHelper.PerkMeetsBasicUnlockRequirements(m_perkID) && !IsPerkOnMaxRank(m_perkID);
		}
	}

	private void StopEyesAnimation()
	{
		// Cancels animations queued on this object, which is where AnimateEyes schedules its
		// repeat; the fades and the glass slide run on child objects.
		Anims.Cancel(gameObject);
	}

	private void SlideGlass()
	{
		Vector3 toPosition = m_petbotGlass.transform.localPosition;
		// Moves the glass up by its own height, for example from y 0 to y 120 for a glass 120
		// tall, easing over m_glassSlideTime.
		toPosition.y += m_petbotGlass.height;
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_glassSlideTime, toPosition), m_glassSlideEase), m_petbotGlass.gameObject);
	}

	private int GetXPToLevel(int _level)
	{
		var storage = ValleRia.Application.ServicesByType.GetService<ZENLALIA.Content.IPlayerStatsFormulaDataStorage>();
		int xp = storage.GetXPAtLevel(_level);

		return xp;
	}

	private int GetCurrentXP()
	{
		var statsHelper = ValleRia.Application.ServicesByType.GetService<ZENLALIA.IProgressStatsProvider>();
		return statsHelper.XP;
	}

	private int GetUnlockLevel(string _perkID)
	{
		ZENLALIA.Perks.IPerkInfo perkInfo 	= m_infoProvider.GetItem(_perkID);
		int rank = GetNextRank(m_perkID);
		// A next rank of -1 falls back to the unlock level of rank 1.
		rank = rank == -1 ? 1 : rank;
		int level 						= perkInfo.GetUnlockAvailabilityLevel(rank);
		return level;
	}

	private float GetXPToLevelPercentage(string _perkID)
	{
		ZENLALIA.Perks.IPerkInfo perkInfo 	= m_infoProvider.GetItem(_perkID);
		int rankPrevious 				= GetNextRank(_perkID);
		// For next rank 1 the current rank is 0, which also skips the lookups for the current
		// rank's level and XP below.
		int rankCurrent 				= rankPrevious == 1 ? 0 : rankPrevious - 1;
		// A next rank of -1, or a current rank at or past TotalRanks, gives a full bar.
		if(rankPrevious != -1 && rankCurrent < perkInfo.TotalRanks)
		{
			int perkLevelNextRank 			= perkInfo.GetUnlockAvailabilityLevel(rankPrevious);
			int perkLevelCurrentRank 		= rankCurrent == 0 ? 0 : perkInfo.GetUnlockAvailabilityLevel(rankCurrent);
			int xpNextRank 					= GetXPToLevel(perkLevelNextRank);
			int xpCurrentRank				= perkLevelCurrentRank == 0 ? 0 : GetXPToLevel(perkLevelCurrentRank);
			int currentXP 					= GetCurrentXP();
			// Example: current rank 2 unlocks at level 5 (500 XP) and next rank 3 at level 10
			// (1500 XP); with 900 XP the fill is (900 - 500) / 1000 = 0.4. The result is not
			// clamped, so XP below the current rank's level gives a negative value.
			int xpToAchieveLevel			= currentXP - xpCurrentRank;
			int xpBetweenNext				= xpNextRank - xpCurrentRank;			

			//A next rank at the same XP as the current one counts as fully reached
			if(xpBetweenNext <= 0)
			{
				return 1.0f;
			}

			return xpToAchieveLevel / (float)xpBetweenNext;
		}
		else
		{
			return 1.0f;
		}
	}

	private int GetNextRank(string _perkID)
	{
		return StateHelper.GetNextRank(_perkID);
	}

	private string GetNextPerkUpgradeID(string _perkID)
	{
		return StateHelper.GetNextPerkUpgradeID(_perkID);
	}

	private bool IsEquipped(string _perkID)
	{
		bool isEquipped =  StateHelper.IsEquipped(_perkID);
		return isEquipped;	
	}

	private bool IsUpgraded(string _perkID)
	{
		bool isUpgraded =  StateHelper.IsUpgraded(_perkID);
		return isUpgraded;
	}

	private bool IsRanked(string _perkID)
	{
		bool isRanked = StateHelper.IsPerkRanked(_perkID);
		return isRanked;
	}

	private bool IsPerkAvailableToUnlockManually(string _perkID)
	{
		bool isAvailableToUnlockManually = StateHelper.IsPerkAvailableToUnlockManually(_perkID);
		return isAvailableToUnlockManually;
	}

	private bool IsPerkOnMaxRank(string _perkID)
	{
		bool isFullyUpgraded = StateHelper.IsPerkOnMaxRank(_perkID);
		return isFullyUpgraded;
	}

	private bool ShouldSlideGlass(string _perkID)
	{
		var storageHelper = ValleRia.Application.ServicesByType.GetService<StorageFlagHelper>();
		string exp = string.Format("petbot_{0}_unlocked", m_perkID);
		// Returns true until SetGlassSlidedFlag has recorded the key, which is built from
		// m_perkID.
		if(false == storageHelper.CheckExists(exp))
		{
			return true;
		}

		return false;
	}

	private void SetGlassSlidedFlag(string _perkID)
	{
		var storageHelper = ValleRia.Application.ServicesByType.GetService<StorageFlagHelper>();
		string exp = string.Format("petbot_{0}_unlocked", m_perkID);
		storageHelper.RecordFlag(exp);
	}

	//Accessors
	private ZENLALIA.Perks.PerkStateHelper StateHelper
	{
		get
		{
			// The service is looked up again on every access rather than cached.
			var stateHelper = ValleRia.Application.ServicesByType.GetService<ZENLALIA.Perks.PerkStateHelper>();
			return stateHelper;
		}
	}
}
