/*
 * Shows one minigame tile in the free-play scroll list. Setup caches the game id, its primary
 * skill and that skill's gem color, the glow timing values, the premium flag and a new event
 * dispatcher. Refresh then picks a frame panel for the game's current availability reason, names
 * that frame's corner gems and category label, and styles the availability buttons. Availability
 * is fetched from the service on every call, so each Refresh reflects the current state. In the
 * NotAvailable and Energized states the glow sprite pulses between two alphas through repeated
 * Invoke calls until another state or OnDestroy stops it.
 */
using System;
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;
using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Core;

public class FreePlayScrollItem : MonoBehaviour, IEventDispatcher {

	public UISprite gameIcon;
	/// <summary>
	/// The indices used are: 1 mega capsule, 2 eternal heart, 3 premium (premium-only and premium
	/// voucher), 4 generator (temp energy pass) and 5 temp premium pass. The array therefore needs
	/// at least six entries.
	/// </summary>
	public UIPanel[] framePanels; //the first element should be the default free play frame
	public UISprite availabilityButtonSprite;
	public UISprite availabilityGlowButtonSprite;
	public UISprite availabilityOwnedButtonSprite;
	public UISprite availabilityFullHeartSprite;

    const string SKILL_GEM_PREFIX = "skill_gems/";
    /// <summary>
    /// The order matches gem index 0 to 3, so FrameGem1 gets "_tr" and FrameGem4 gets "_tl".
    /// </summary>
    private static string[] skillGemPostfixes = new string[] { "_tr", "_br", "_bl", "_tl" };

    private string m_skillGemColor;
	
	private string m_gameId;
	private string m_primarySkill;
		
	private UIPanel m_currentFrame;

	private EventDispatcher m_eventDispatcher;

	/// <summary>
	/// The three glow values are read from Vars in Setup. They stay zero if the glow starts before
	/// Setup has run.
	/// </summary>
	private float m_glowTime;
	private float m_maxGlowAlpha;
	private float m_minGlowAlpha;
	private bool m_isGlowing;
	private bool m_isPremium;

	public bool IsPremium {
		get {
			return m_isPremium;
		}
	}
	
	public virtual string GameID {
		get {
			return m_gameId;
		}
	}

    public MinigameAvailabilityReason Availability {
        get {
            return GetAvailabilityReason();
        }
    }

    public string PrimarySkill {
        get {
            return m_primarySkill;
        }
    }

	public virtual void Setup(string gameId) {

		m_glowTime = Vars.i.GetFloat("free_scroll_item_glow_time");
		m_maxGlowAlpha = Vars.i.GetFloat ("free_scroll_item_max_alpha");
		m_minGlowAlpha = Vars.i.GetFloat ("free_scroll_item_min_alpha");

        // Computed once in Setup; Refresh does not update it.
        m_isPremium = ZENLALIALumHelper.Instance.IsFeaturePremiumOnly(gameId);

        m_gameId = gameId;
		m_primarySkill = MinigameInfo.GetPrimarySkill(gameId);
        m_skillGemColor = MinigameInfo.GetSkillColor(m_primarySkill);
        m_eventDispatcher = new EventDispatcher();
    }
	
	/// <summary>
	/// RefreshFrame must run first, because it sets m_currentFrame, which the category label lookup
	/// reads.
	/// </summary>
	public virtual void Refresh() {
		RefreshFrame();
		RefreshCategory();
		RefreshAvailability();
	}

    string CreateGemColorName(int gemIndex)
    {
        // For gemIndex 0 this gives "skill_gems/" + the color + "_tr". An index outside 0 to 3
        // goes past the postfix array.
        return SKILL_GEM_PREFIX + m_skillGemColor + skillGemPostfixes[gemIndex];
    }
	
	void OnDestroy() {
		StopGlowAnimation();
	}
	
	private void RefreshFrame() {
		// The "MoreFree" id uses its sprite name as is; every other id gets the Elaborate-Large/
		// prefix.
		if (m_gameId != "MoreFree") {
			gameIcon.spriteName = "Elaborate-Large/" + m_gameId;
		} else {
			gameIcon.spriteName = m_gameId;
		}

		SetFrame();
		SetSkillGems();
	}
	
	protected void SetFrame() {
		// NotAvailablePremiumOnly and PremiumVoucher share the premium frame. Any reason not
		// listed falls back to the default frame.
		MinigameAvailabilityReason result = GetAvailabilityReason();
		if (result == MinigameAvailabilityReason.EternalHeart) {
			m_currentFrame = GetEternalHeartFrame();
		}
        else if (result == MinigameAvailabilityReason.MegaCapsule)
        {
            m_currentFrame = GetMegaCapsuleFrame();
        }
		else if ((result == MinigameAvailabilityReason.NotAvailablePremiumOnly)) {
			m_currentFrame = GetPremiumFrame();
		}
        else if ((result == MinigameAvailabilityReason.TempPremiumPass))
        {
            m_currentFrame = GetTempPremiumPassFrame();
        } 
        else if (result == MinigameAvailabilityReason.TempEnergyPass)
        {
            m_currentFrame = GetGeneratorFrame();
        }
        else if (result == MinigameAvailabilityReason.PremiumVoucher)
        {
            m_currentFrame = GetPremiumFrame();
        }
        else
        {
            m_currentFrame = GetDefaultFrame();
        }
        // Every frame is hidden before the chosen one is shown, so only that one is visible. Null
        // entries are skipped when hiding, but the chosen frame must not be null.
        DisableAllFrames();
        m_currentFrame.gameObject.SetActive(true);
    }
	
	protected void DisableAllFrames() {
		foreach (var frame in framePanels) {
			if (frame != null) {
				frame.gameObject.SetActive(false);
			}
		}
	}

	private UIPanel GetDefaultFrame() {
		return framePanels[0];
	}
	
    private UIPanel GetMegaCapsuleFrame()
    {
        return framePanels[1];
    }
	
	private UIPanel GetEternalHeartFrame() {
		return framePanels[2];
	}

    private UIPanel GetTempPremiumPassFrame()
    {
        return framePanels[5];
    }

	private UIPanel GetPremiumFrame() {
		return framePanels[3];
	}
	private UIPanel GetGeneratorFrame() {
		return framePanels[4];
	}
    
    private void SetSkillGems() {
        // i runs from 1 to 4, so child FrameGem i gets postfix i-1. Every frame must have these
        // four children.
        for (int i = 1; i <= 4; i++)
        {
			UISprite gemSprite = m_currentFrame.transform.FindChild("FrameGem" + i).GetComponent<UISprite>();
            gemSprite.spriteName = CreateGemColorName(i-1);
        }
    }

	private void RefreshCategory() {
		SetCategoryLabel();
	}

	private void SetCategoryLabel() {
		// Each frame needs a child named CategoryPlaqueLabel.
		UILabel _label = m_currentFrame.transform.FindChild("CategoryPlaqueLabel").GetComponent<UILabel>();
		_label.text = m_primarySkill.ToUpperInvariant();
	}
	
	private void RefreshAvailability() {
		UpdateAvailabilityGraphics();
    }

   private void UpdateAvailabilityGraphics(){ 
        // NotAvailable and Energized get the empty capsule plus the pulsing glow. MegaCapsule
        // restyles the separate owned button as a full capsule. Every other reason gets the empty
        // capsule without glow.
        switch(GetAvailabilityReason()){
            case MinigameAvailabilityReason.NotAvailable:
			case MinigameAvailabilityReason.Energized:
				UIButton buttonShowAsStartOff = availabilityButtonSprite.gameObject.GetComponent<UIButton>();
				buttonShowAsStartOff.normalSprite = "btn-capsule-empty";
				buttonShowAsStartOff.hoverSprite = "btn-capsule-empty_d";
				buttonShowAsStartOff.pressedSprite = "btn-capsule-empty_d";
                availabilityButtonSprite.spriteName = "btn-capsule-empty";

				StartGlowAnimation();
                break;
            case MinigameAvailabilityReason.MegaCapsule:
				UIButton buttonCapsule = availabilityOwnedButtonSprite.gameObject.GetComponent<UIButton>();
				buttonCapsule.normalSprite = "btn-capsule-full";
				buttonCapsule.hoverSprite = "btn-capsule-full_d";
				buttonCapsule.pressedSprite = "btn-capsule-full_d";
                availabilityOwnedButtonSprite.spriteName = "btn-capsule-full";

				StopGlowAnimation();
                break;
            default:
				UIButton buttonShowAsStartOn = availabilityButtonSprite.gameObject.GetComponent<UIButton>();
				buttonShowAsStartOn.normalSprite = "btn-capsule-empty";
				buttonShowAsStartOn.hoverSprite = "btn-capsule-empty_d";
				buttonShowAsStartOn.pressedSprite = "btn-capsule-empty_d";
                availabilityButtonSprite.spriteName = "btn-capsule-empty";

				StopGlowAnimation();
				break;
        }        
    }

    MinigameAvailabilityReason GetAvailabilityReason()
    {
        return ValleRia.Application.ServicesByType.GetService<IGameAvailabilityHelper>().GetMinigameAvailabilityReason(m_gameId);
    }

    public void OnAvailabilityButtonTouched()
    {
        GenericPanel.CreateNotificationPanel(TextManager.Translate("megacapsule_unlocked_info"), TextManager.Translate("btnGreat"));
    }

    public void OnAvailabilityTempHeartTouched()
    {
        GenericPanel.CreateNotificationPanel(TextManager.Translate("monthlypass_unlocked_info"), TextManager.Translate("btnGreat"));
    }

    public void OnAvailabilityPremiumTouched()
    {
		SW.Logger.Debug("Show Premium Upsell panel", null);
        // Opens the upsell focused on premium, with a no-op completion action, "MinigameIcon" as
        // the source and this tile's game id.
        ShopActionFactory.CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus.Premium, new NullAction(), "MinigameIcon", GameID).Execute();
	}

	public void OnAvailabilityFullHeartPressed() {
		GenericPanel.CreateNotificationPanel(TextManager.Translate("freepass_unlocked_info"), TextManager.Translate("btnGreat"));
	}
	
	public void EnableAvailabilityButton(bool enable) {
		if (availabilityButtonSprite != null) {
			// Skipped when no button sprite is assigned.
			availabilityButtonSprite.GetComponent<UIButton>().enabled = enable;
		}
	}
	

	#region IEventDispatcher implementation
	/// <summary>
	/// Each dispatcher method does nothing before Setup creates the dispatcher. In that case
	/// HasListener returns false.
	/// </summary>
	public  virtual void AddListener (IEventReceiver _listener) {
		if (m_eventDispatcher != null) {
			m_eventDispatcher.AddListener(_listener);
		}
	}
	
	public virtual void AddListener (IEventReceiver _listener, int _priority) {
		if (m_eventDispatcher != null) {
			m_eventDispatcher.AddListener(_listener, _priority);
		}
	}
	
	public virtual void RemoveListener (IEventReceiver _listener) {
		if (m_eventDispatcher != null) {
			m_eventDispatcher.RemoveListener(_listener);
		}
	}
	
	public virtual bool HasListener (IEventReceiver _listener) {
		if (m_eventDispatcher != null) {
			return m_eventDispatcher.HasListener(_listener);
		}
		
		return false;
	}
	
	public virtual void DispatchEvent (ValleRia.Events.Event _event) {
		if (m_eventDispatcher != null) {
			m_eventDispatcher.DispatchEvent(_event);
		}
	}
	#endregion
	
	#region Glow/Badge Animations
	/// <summary>
	/// Starts at full alpha, begins fading down, and schedules the first check one fade period
	/// later.
	/// </summary>
	void StartGlowAnimation() {
		availabilityGlowButtonSprite.alpha = m_maxGlowAlpha;
		m_isGlowing = true;
		FadeOutButton();
		Invoke("OnGlowFade", m_glowTime);
	}
	
	/// <summary>
	/// Resets alpha to the maximum and cancels the pending OnGlowFade check. m_isGlowing being
	/// false also stops any check that is already running.
	/// </summary>
	void StopGlowAnimation() {
		availabilityGlowButtonSprite.alpha = m_maxGlowAlpha;
		m_isGlowing = false;
		CancelInvoke("OnGlowFade");
	}

	/// <summary>
	/// Each fade lasts as long as the check interval, so alpha should have reached its target when
	/// the check runs. For example, at the first check alpha is at the minimum, so it fades in. At
	/// the next check it is above the minimum, so it fades out, and so on until stopped.
	/// </summary>
	void OnGlowFade() {
		if (m_isGlowing) {
			if (availabilityGlowButtonSprite.alpha <= m_minGlowAlpha) {
				 FadeInButton();
			} else {
				FadeOutButton();
			}
			Invoke("OnGlowFade", m_glowTime);
		}
	}

	void FadeInButton() {
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_glowTime, m_maxGlowAlpha), 
		                                   Interpolation.type.CubicOut),
		              availabilityGlowButtonSprite);
	}

	void FadeOutButton() {
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_glowTime, m_minGlowAlpha), Interpolation.type.CubicInOut),
		              availabilityGlowButtonSprite);
	}

	#endregion
}
