using System;
using ValleRia.Application;
using ValleRia.Offers;
using ValleRia.Tick;
using TinyJSON;
using UnityEngine;
using ValleRia.Actions;
using Action = System.Action;
using ValleRia.ExpiringAccess;
using ValleRia.Core;
using Brimenex.Core;
using Brimenex.Content.Core;
using ZENLALIA;
using ZENLALIA.Store;

/// <summary>
/// A single store entry. Initialize must run before anything else, since every Refresh method reads
/// the widget references it sets up.
/// </summary>
public class ShopTier : MonoBehaviour
{
	//---------------
	//-	Attributes
	//---------------
	private string m_resourceID;	// The resource id of this current tier
	/// <summary>
	/// Invoked after the click sound and a 0.1 second delay, never directly from the button event.
	/// </summary>
	private Action<ShopTier> m_onPressed;	// To be called when the tier is pressed

	// Offer data
	private Offer m_offer = null;   // Offer corresponding to this store item
	/// <summary>
	/// Reference point handed to OfferUtils.TimeToExpiration. It is reset to now each time the
	/// countdown is started.
	/// </summary>
	private DateTime m_initialTime; // Time since offer was activated
	
	// Monetization
	private int m_adsForReward = 0;

	/// Button colliders
	private BoxCollider2D m_collider = null;

	// Widgets
	private UIButton m_mainButton = null;		//Store button
	private UILabel m_titleLabel = null;		//Title banner
	private UILabel m_rewardLabel = null;		//Reward label
	private UISprite m_rewardIcon = null;		//Reward icon
	private UILabel m_rewardLabel2 = null;		//Second reward label
	private UISprite m_rewardIcon2 = null;	//Second reward icon
	private UISprite m_icon = null;  		//Store icon
	private UITable m_costTable = null;			//Energy/resource icon and text
	private UILabel m_costLabel = null;		//Energy/resource text
	private UISprite m_costIcon = null;       //Energy/resource icon
	private UISprite m_tierDark = null;	//Referring to background because it is dark
	
	// Offer widgets
	private UISprite m_offerRibbon = null;   //Special Offer banner
	private UISprite m_offerTag = null;		//Offer tag for item icon (Ex: 25% Off)
	private UISprite m_statusRibbon = null;   // Shows "purchased" info for an iap that the user owns

	// Extra data related to requirements for store item (For example, matches for IAP)
	private UILabel m_extraInfoLabel = null;	//Extra Info Text
	
	// Advanced widgets
	private UIWidget m_offerExpirationWidget = null; //Expiration related info
	private LongTimeRollerPanel
		m_offerCountdown = null;  // Expiration time for specific Offer
	private TickReceiver
		m_countdownInterval = null;

	//---------------
	//-	Interface for business logic
	//---------------
	public void Initialize( string _resourceID, Action<ShopTier> _onPressed) {
		// Initialize data
		m_resourceID = _resourceID;
		m_onPressed = _onPressed;
		// Zero means the tier is priced by IAP or unlock cost. Any positive value switches the
		// cost label to a video-ad description.
		m_adsForReward = 0;

		// Setup references, but stay hidden (Ex: for "Show More" action)
		SetupReferences();

		// Initial refresh of data
		Refresh();
	}

    /// <summary>
    /// Must be called when the tier is discarded, otherwise the one-second countdown interval keeps
    /// calling UpdateCountdown.
    /// </summary>
    public void Destroy() {
        TickHelper.RemoveReceiver(m_countdownInterval);
    }

	/// <summary>
	/// Makes the tier reward via rewarded video instead of IAP
	/// </summary>
	public void EnableRewardedAds(int _totalAds) {
		// Refresh is needed here because the cost label branch depends on this value.
		m_adsForReward = _totalAds;
		Refresh();
	}

	//---------------
	//-	Internal Logic
	//---------------
	private void SetupReferences() {
		// Get general references
		Transform tierRoot = transform.Find("store_btn");
		// The background sprite and UIButton both live on "store_btn". RefreshType rewrites both,
		// so the prefab hierarchy must keep them together.
		m_mainButton = tierRoot.GetComponent<UIButton>();
		m_collider = tierRoot.GetComponent<BoxCollider2D>();
		m_tierDark = transform.Find("tier-dark").GetComponent<UISprite>();
		m_titleLabel = tierRoot.Find("title_lbl").GetComponent<UILabel>();

		// Get resource references
		Transform btnContents = tierRoot.Find("reward-container/reward-tbl");
		m_rewardLabel = btnContents.Find("reward_lbl_1").GetComponent<UILabel>();
		m_rewardLabel2 = btnContents.Find("reward_lbl_2").GetComponent<UILabel>();
		m_rewardIcon = btnContents.Find("reward-icon").GetComponent<UISprite>();
		m_rewardIcon2 = btnContents.Find("reward-icon_2").GetComponent<UISprite>();

		// Get Icon references
		m_icon = tierRoot.Find("item-icon").GetComponent<UISprite>();
		// The offer ribbon is a child of the item icon, so hiding the icon also hides the ribbon.
		m_offerRibbon = m_icon.transform.Find("offer-banner").GetComponent<UISprite>();

		// Get Store Item badge references (lump reward and cost)
		m_costTable = tierRoot.FindChild("cost-container/cost_tbl").GetComponent<UITable>();
		m_costLabel = m_costTable.transform.Find("cost_lbl").GetComponent<UILabel>();
		m_costIcon = m_costTable.transform.Find("cost-icon").GetComponent<UISprite>();
		m_offerTag = m_costTable.transform.Find("offer-tag").GetComponent<UISprite>();
		m_statusRibbon = tierRoot.FindChild("status_ribbon").GetComponent<UISprite>();

		// Get extra info references
		m_extraInfoLabel = tierRoot.Find("extra_info_lbl").GetComponent<UILabel>();

		// Get advanced widgets
		m_offerExpirationWidget = tierRoot.Find("offer_availability_container").GetComponent<UIWidget>();
		m_offerCountdown = m_offerExpirationWidget.transform.Find("time_long_roller_54").GetComponent<LongTimeRollerPanel>();
		// Initialized once here, because SetupReferences runs only from Initialize and Refresh can
		// run many times.
		m_offerCountdown.Initialize();

		// Set listeners
		m_mainButton.onClick.Add(new EventDelegate(this, "OnButtonClick"));
	}

	private void OnButtonClick() {
		// Sound, then a 0.1 second delay, then the callback, so the click is heard before whatever
		// the press handler opens.
		new SequencialCompositeAction(new IAction[] {

				//click
				new DelegateAction<AudioClip>(SoundManager.instance.PlaySoundOnce, GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN),

				ZENLALIA.Flow.ActionFactory.CreateDelay(0.1),

				//Press
				new DelegateAction( () => { m_onPressed(this); } )
		}).Execute();
	}

	//---------------
	// Refreshing methods
	//---------------
	public void Refresh() {
		// Get best offer for target item
		m_offer = ServicesByType.GetService<IOfferMgr>().GetBestOfferForItem(ResourceID);

		// Setup style props.
		RefreshType();
		// Order matters: the cost and extra-info steps read m_offer, which must be fetched first.
		RefreshTitle();

		// Item-section props
		RefreshIcon();
		RefreshCostLabel();
		RefreshCostIcon();

		// Core-contents props
		RefreshRewardLabel();
		// RefreshExtraInfo stays hidden whenever an offer exists, so it must run after m_offer is
		// updated.
		RefreshExtraInfo();

		// Offer props
		RefreshOffer();
	}

	// Tier background is gold by default and silver for action rewards
	private void RefreshType() {
		string targetSprite = "tier-gold";

		FriendlyGameResource resource = ShopUtils.GetResource(ResourceID);
		// Sprite names "tier-gold" and "tier-silver" must exist in the atlas. All four button
		// states are set alike so hover and press don't swap the background.
		if(resource.HasTrait("action-reward")) {
			targetSprite = "tier-silver";
		}

		// Apply the sprite update
		m_mainButton.transform.GetComponent<UISprite>().spriteName = targetSprite;
		UIButton backgroundButton = m_mainButton.transform.GetComponent<UIButton>();
		backgroundButton.normalSprite = targetSprite;
		backgroundButton.hoverSprite = targetSprite;
		backgroundButton.pressedSprite = targetSprite;
		backgroundButton.disabledSprite = targetSprite;
	}

	public void RefreshRewardLabel() {
		FriendlyGameResource resource = ShopUtils.GetResource(ResourceID);

		//Reward section
		m_rewardIcon.gameObject.SetActive(false);

		// Token rewards show just the number next to the token icon. Any other item shows its
		// localized "store_descr_<id>" text instead.
		int totalTokens = resource.VirtualWorth.GetResourceCount("tokens");
		string rewardText;
		if(totalTokens > 0) {
			//Reward-text - Token reward
			rewardText = totalTokens.ToString();
			m_rewardIcon.gameObject.SetActive(true);
		} else {
			//Reward-text - Simple features reward
			rewardText = TextManager.Translate("store_descr_" + ResourceID);
		}

		m_rewardLabel.text = rewardText;
		int spacing = 0;

		// Multi-line descriptions get tighter line spacing. For example, -8 becomes -16 on HD
		// builds, where sizes are doubled.
		if(rewardText.Contains(System.Environment.NewLine))
			spacing = -8;

		m_rewardLabel.spacingY = spacing * (ResolutionHelper.IsHdVersion() ? 2 : 1);

		//Second reward
		string rewardText2 = null;
		// Only this item has a second reward line, translated from
		// "store_descr_TokensDuplicator2".
		if(ResourceID == "TokensDuplicator") {
			rewardText2 = TextManager.Translate("store_descr_" + ResourceID + "2");
				
			m_rewardLabel2.text = rewardText2;
			m_rewardLabel2.gameObject.SetActive(true);
			m_rewardIcon2.gameObject.SetActive(true);
		} else {
			m_rewardLabel2.gameObject.SetActive(false);
			m_rewardIcon2.gameObject.SetActive(false);
		}
	}

	public void RefreshCostIcon() {
		// The cost icon is only ever hidden here, never re-shown. RefreshCostLabel handles the
		// other items.
		if (ResourceID == "DailyBoost") {
        	m_costIcon.gameObject.SetActive(false);
        }
	}

	private void RefreshTitle() {
		m_titleLabel.text = StoreUtils.GetProductName(ResourceID).ToUpperInvariant();
	}

	public void RefreshCostLabel()
	{
		// DailyBoost skips the IAP and unlock pricing entirely. Its label is either the status
		// ribbon or a sign-in prompt.
		if (ResourceID == "DailyBoost") {
			RefreshDailyBoostCost();
			return;
		}

		// REWARDED VIDEO TIER
		if( (m_adsForReward > 0) ) {
			m_costLabel.text = ShopUtils.GetRewardedAdTierDescr(m_adsForReward).ToUpperInvariant();
			return;
		}

		// The icon starts hidden and is only shown for unlockables, which are priced in virtual
		// currency. IAP prices carry their own currency text.
		m_costIcon.gameObject.SetActive(false);
		bool IAPFound = false;
		bool unlockableFound = false;

		// IAP
		IAPFound = ShopUtils.RefreshIAPPriceLabel(ResourceID, m_costLabel, m_statusRibbon.GetComponentInChildren<UILabel>(), m_statusRibbon);
		// Unlockable
		if (!IAPFound){
			// The same label is passed as both price and owned label, so ShopUtils writes "owned"
			// into it instead of toggling two labels.
			unlockableFound = ShopUtils.RefreshUnlockablePriceLabel(ResourceID, m_costLabel, m_costLabel, m_statusRibbon);
		}

		if (unlockableFound){
			m_costIcon.gameObject.SetActive(true);
		}
		
		// With no pricing path matching, the label is blanked so a stale value from an earlier
		// Refresh doesn't stay.
		if (!IAPFound && !unlockableFound){
			m_costLabel.text = "";
		}
	}

	// Shows the level at which a locked feature becomes available
	private void RefreshExtraInfo(){
		m_extraInfoLabel.gameObject.SetActive(false);

		if (m_offer != null) return;

		if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(ResourceID)) return;

		int unlockLevel = ZENLALIALumHelper.Instance.GetAutoRewardLevelForResource(ResourceID);
		
		// A level below 1 means no auto-reward level is set, so nothing is shown.
		if (unlockLevel < 1) return;

		m_extraInfoLabel.text = string.Format(TextManager.Translate("availability_lbl"), unlockLevel);
		m_extraInfoLabel.gameObject.SetActive(true);
	}


	/// <summary>
	/// Every Refresh stops the previous countdown first, so at most one interval per tier is ever
	/// registered.
	/// </summary>
	private void RefreshOffer() {
		// Disable offer widget
		m_offerExpirationWidget.gameObject.SetActive(false);

		// Remove receiver if active
		TickHelper.RemoveReceiver(m_countdownInterval);
		
		// Bail if no offer available
		if( m_offer == null ) {
			m_offerRibbon.gameObject.SetActive(false);
			m_offerExpirationWidget.gameObject.SetActive(false);
			m_offerTag.gameObject.SetActive(false);
			return;
		}

		// Customize offer properties
		m_offerRibbon.gameObject.SetActive(true);
		m_offerTag.gameObject.SetActive(true);
		m_offerRibbon.GetComponentInChildren<UILabel>().text = TextManager.Translate("offer_ribbon");
		// The discount is rendered from the purchasable item, which is the offer's item when one
		// exists.
		m_offerTag.GetComponentInChildren<UILabel>().text = StoreUtils.GetRenderedOfferDiscount( PurchasableResourceID );
		
		CheckShowCountdown();
	}

	// Check whether we should show the countdown to the offer resource or not
	private void CheckShowCountdown() {
		if (!m_offer.Expires) {
			return;
		}

		// Show countdown
		m_initialTime = DateTime.UtcNow;
		m_offerExpirationWidget.gameObject.SetActive(true);

		// Update current state
		UpdateCountdown();

		// React on ticks (update every 1 second)
		TickHelper.RemoveReceiver(m_countdownInterval);
		// The existing receiver is removed again before registering, so calling this repeatedly
		// never stacks intervals.
		m_countdownInterval = TickHelper.SetInterval( TimeSpan.FromSeconds(1), UpdateCountdown);
	}

	// Updates the countdown time based on given delta time and offer
	private void UpdateCountdown(float _dt = 0) {
		// Get current expiration delta and display it
		m_offerCountdown.ShowTime(OfferUtils.TimeToExpiration(m_offer, ValleRia.Core.SW.LastAccessProvider, m_initialTime));
	}

	private void RefreshDailyBoostCost(){
		if (ZENLALIALumHelper.Instance.IsDailyBoostUnlocked) {
			m_statusRibbon.alpha = 1f;
		} else {
			// A locked daily boost hides the ribbon with alpha 0 and asks the user to sign in
			// instead of showing a price.
			m_statusRibbon.alpha = 0;
			m_costLabel.text = TextManager.Translate("btnSignIn").ToUpperInvariant();
		}
	}

	private void RefreshIcon() {
		// The icon sprite name must equal the resource id.
		m_icon.spriteName = ResourceID;
	}

    // GETTER METHODS FOR RESOURCES TO BE PURCHASED

	// The resource ID that the user sees
	public string ResourceID {
		get { return m_resourceID; }
	}

	// The actual resource/offer that will be purchased if the user decides to purchase the
	// tier using the button
	protected string PurchasableResourceID {
		get { return ShopUtils.GetPurchasableItemID(ResourceID); }
	}

	// The actual resource/offer that will be purchased if the user decides to purchase the
	// tier using the button
	public string FinalResourceID {
		// Queries the offer manager on every read rather than using m_offer, so it can differ from
		// what was last displayed.
		get {
			// Return purchasable offer or itself, if no offer found
			Offer bestOffer = ServicesByType.GetService<IOfferMgr>().GetBestOfferForItem(ResourceID);
			return bestOffer == null ? ResourceID : bestOffer.PurchasableItemID;
		}
	}

	public int VideoAdsForReward {
		get {
			return m_adsForReward;
		}
	}

	void MoveToX(UIWidget _widget, float _x) {
		Vector3 newPos = _widget.transform.localPosition;
		newPos.x = _x;
		_widget.transform.localPosition = newPos;
	}
}
