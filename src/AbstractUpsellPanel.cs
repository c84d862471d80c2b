/*
 * Runs an upsell shop panel for a single item. Setup has to run before the panel initializes: it
 * stores the panel identity, resource, purchase mode, description format and completion action,
 * and looks up the best offer for the resource. On initialization the panel finds its child
 * widgets by name and binds touch handlers by method name. It then hides the optional trial
 * buttons and fills in the title, description, token price and offer ribbon. Store and rewarded-ad
 * events arriving through notifyCustom close the panel and run the matching stored action. While
 * an expiring offer is shown, a one-second tick refreshes the countdown until the panel is
 * disabled.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using ZENLALIA;
using Brimenex.Content.Core;
using Brimenex.Core;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Offers;
using ValleRia.PromoCampaigns;
using ValleRia.Tick;
using ValleRia.Utils;
using ValleRia.Utils.String;
using Event = ValleRia.Events.Event;
using Logger = ValleRia.Logging.Logger;

/// <summary>
/// Subclasses supply the open action and the title lemma, and may override the description lemmas
/// and the enable, disable, refresh and setup hooks.
/// </summary>
public abstract class AbstractUpsellPanel : ShopPanel {

	#region Types

	/// <summary>
	/// Set in Setup, but UpdateDescription overrides it when the offer supplies exactly one or two
	/// description strings.
	/// </summary>
	public enum DescrFormat { Single, Double }

	public enum Type { Relaxed = 1, EternalHeart = 2, Stats = 3, EnergyExpansion = 4, EnergyGenerator = 5, StarterPack = 6, MonthlyPass = 7 }

	/// <summary>
	/// Selects which footer button is looked up (buy_btn or unlock_btn) and which handler is bound
	/// to it; Unlock also makes CheckSetVirtualPrice write a token price on that button.
	/// </summary>
	public enum PurchaseType { IAP, Unlock }

	#endregion

	#region Vars

	private UIButton 	m_solidBGButton;
	
	private UILabel 	m_titleLbl;

	private UITable		m_footerTable;
	/// <summary>
	/// Either the single label or the pair of dual labels may be absent from the prefab;
	/// SetupReferences catches the lookup failure and leaves the missing field null.
	/// </summary>
	private UILabel 	m_descLabelSingle;
	private UILabel 	m_descLabel1;
	private UILabel 	m_descLabel2;
	private UIButton	m_purchaseBtn;

	/// <summary>
	/// Optional buttons that stay null when the footer has no video_btn or trial_btn child;
	/// SetupHandlers and UpdateVisibleControls skip them when null.
	/// </summary>
	private UIButton	m_videoTrialBtn;
	private UIButton	m_freeTrialBtn;

	private UILabel		m_purchaseBtnLbl;

	// Offers
	private UIWidget	m_offerExpirationWidget;
	private UIWidget 	m_offerRibbon;

	private LongTimeRollerPanel m_offerCountdown;
	/// <summary>
	/// Created by CheckShowCountdown, which removes any previous receiver first, and removed again
	/// in DisableShopCustom, so no more than one countdown tick runs for this panel.
	/// </summary>
	private TickReceiver m_countdownInterval;


	// Datos normales
	private string 						m_panelID;
	private ShopPanel.Type 				m_panelType;
	private AbstractUpsellPanel.Type 	m_upsellType;
	private DescrFormat					m_descrFormat;
	private PurchaseType				m_purchaseType;

	/// <summary>
	/// The original resource ID; PurchasableResourceID is derived from it through ShopUtils.
	/// </summary>
	private string 			m_resourceID;
	private IAction			m_onPurchaseComplete;
	private IAction 		m_onTryForFree;

	// Anuncios
	private string			m_videoResourceID;
	private IAction			m_onVideoWatched;
	private string 			m_videoPlacementID;

	// Initial Upsell Pos
	private Vector3 m_initialFooterPos;

	// Offer data
	private Offer m_offer;
	/// <summary>
	/// UTC time at which the countdown started; UpdateCountdown passes it along with the
	/// last-access provider to compute the remaining time.
	/// </summary>
	private DateTime m_initialTime;

	#endregion

	#region Abstract Methods

	public abstract IAction GetOpenAction();
	
	protected abstract string GetTitleLemma();

	#endregion

	#region Public Interface

	/// <summary>
	/// SetupReferences reads m_purchaseType and the error logs read PanelID, so this must run
	/// before initialization. A missing resource is logged but not rejected. m_offer may come back
	/// null, and later code treats null as no offer.
	/// </summary>
	public void Setup(string _panelID, ShopPanel.Type _panelType, AbstractUpsellPanel.Type _upsellType, string _resourceID, IAction _onPurchaseComplete, PurchaseType _purchaseType, DescrFormat _descrFormat) {
		m_panelID = _panelID;
		m_panelType = _panelType;
		m_upsellType = _upsellType;
		m_resourceID = _resourceID;
		m_onPurchaseComplete = _onPurchaseComplete;
		m_purchaseType = _purchaseType;
		m_descrFormat = _descrFormat;

		if (PurchasableResourceObj == null) {
			Logger.Error("Resource '" + m_resourceID + "' for Upsell Panel " + UpsellType + " does not exist.");
		}

		// Offer assoc
		m_offer = ServicesByType.GetService<IOfferMgr>().GetBestOfferForItem(OriginalResourceID);
	}

	public sealed override string PanelID {
		get {
			return m_panelID;
		}
	}

	public virtual string FullPanelID {
		get {
			return PanelID;
		}
	}

	public sealed override ShopPanel.Type PanelType {
		get {
			return m_panelType;
		}
	}

	public Type UpsellType {
		get {
			return m_upsellType;
		}
	}

	#endregion

	#region AbstractPanel Overrides

	/// <summary>
	/// References must exist before handlers attach to them and before Refresh writes labels.
	/// Hiding the trial buttons before Refresh keeps them hidden unless a subclass calls
	/// EnableVideoTrial or EnableFreeTrial.
	/// </summary>
	protected sealed override void InitializeShopCustom() {
		// Sonido de abrir
		SoundManager.instance.PlaySoundOnce("SND_SHOP_PANEL_OPEN");

		// Load references and push handlers
		SetupReferences();
		SetupHandlers();

		// Visibilidades de los botones
		UpdateVisibleControls();

		// Actualizamos el resto de la info
		Refresh();
	}

	/// <summary>
	/// Reports the open to UpsellPanelMgr, turns on IAPs when the purchasable resource carries the
	/// IAP trait, and then runs the subclass hook.
	/// </summary>
	protected sealed override void EnableShopCustom() {
		UpsellPanelMgr.HandlePanelOpened(this);

		// If this panel's item requires IAPs, enable them
		if (ShouldEnableIAPs)
			EnableIAPs();

		OnPanelEnabled(); // Custom part
	}
	
	/// <summary>
	/// Removing the tick first means UpdateCountdown is no longer called once the panel is
	/// disabled.
	/// </summary>
	protected sealed override void DisableShopCustom() {
		// Kill interval
		TickHelper.RemoveReceiver(m_countdownInterval);

		UpsellPanelMgr.HandlePanelClosed(this);

		OnPanelDisabled();
	}

	/// <summary>
	/// Title, description, token price and offer state are rebuilt in that order before the
	/// subclass refresh runs.
	/// </summary>
	protected sealed override void Refresh() {
		UpdateTitle();
		UpdateDescription();
		CheckSetVirtualPrice();
		CheckShowOffer();

		RefreshCustom();
	}

	/// <summary>
	/// IAPInfoReady only updates the price label. The other three events close the panel and run an
	/// action. For RewardedAdsShownCompletely that action is m_onVideoWatched, which is null unless
	/// EnableVideoTrial was called; in that case CloseAndMoveForward only closes.
	/// </summary>
	protected override void notifyCustom(Event _event) {
		if (_event.type == "IAPInfoReady") {
			HandleIAPInfoReady(_event as ZENLALIA.Store.IAPInfoReady);
		} else if (_event.type == "IAPSuccess") {
			HandleIAPSuccess(_event as ZENLALIA.Store.IAPSuccess);
		} else if (_event.type == "UnlockSuccessFullyComplete") {
			HandleUnlockSuccess(_event as ZENLALIA.Store.UnlockSuccessFullyComplete);
		} else if (_event.type == "RewardedAdsShownCompletely") {
			HandleVideoAdWatched();
		}
	}

	#endregion

	#region Buttons

	/// <summary>
	/// Stores the reward ID and placement that WatchVideoAd uses, plus the action
	/// HandleVideoAdWatched runs, and then shows the video button.
	/// </summary>
	protected void EnableVideoTrial(string _videoResourceID, string _videoPlacement, IAction _onVideoWatched) {
		m_videoResourceID = _videoResourceID;
		m_videoPlacementID = _videoPlacement;
		m_onVideoWatched = _onVideoWatched;

		ShowFooterElement(m_videoTrialBtn);
	}

	protected void EnableFreeTrial(IAction _onTryForFree) {
		// Si hay botón de free trial
		m_onTryForFree = _onTryForFree;
		
		ShowFooterElement(m_freeTrialBtn);
	}

	protected void EnablePurchase() {
		ShowFooterElement(m_purchaseBtn);
	}

	protected void DisablePurchase() {
		HideFooterElement(m_purchaseBtn);
	}

	#endregion

	#region Description

	/// <summary>
	/// Starts from the translated title lemma. If there is an offer and its promo meta has a
	/// non-empty eng_offer_title, that text replaces the default. Any exception during the lookup
	/// is logged and the default is kept.
	/// </summary>
	protected void UpdateTitle() {		
		string mainTitle = TextManager.Translate(GetTitleLemma());

		// Si hay oferta asociada, actualizamos la key
		if (m_offer != null) {

			try {
				OfferMeta meta = ServicesByType.GetService<IPromoMetaStorage>().GetMeta<OfferMeta>(m_offer.OfferID);

				if (meta != null) {
					string customTitle = meta.GetParam<string>("eng_offer_title", string.Empty);

					if (!string.IsNullOrEmpty(customTitle)) {
						mainTitle = customTitle;
					}
				}
			} catch (Exception e) {
				Logger.Error("Error while updating panel title to offer '" + m_offer.OfferID + "' custom title. Will use default.");
			}
		}

		// Refrescar
		UpdateTitle(mainTitle);
	}

	/// <summary>
	/// Updates the description.
	/// </summary>
	protected void UpdateDescription() {
		// The offer's description text is split on [p]. One part forces Single, with [n] turned
		// into a line break; two parts force Double. With zero or three or more parts, the format
		// from Setup stays and all strings stay null, so the lemma fallbacks supply the text.
		// Example: "Save big[p]Today only" shows on the two dual labels.
		IList<string> descriptions = GetExternalDescriptions();

		DescrFormat expectedFormat = m_descrFormat;
		string mainDescr = null;
		string firstDescr = null;
		string secondDescr = null;

		// nueva forma de pasar las descripciones
		if (descriptions.Count == 1) {
			expectedFormat = DescrFormat.Single;
			mainDescr = descriptions[0];
			mainDescr = mainDescr.Replace("[n]", "\n");
		} else if (descriptions.Count == 2){
			expectedFormat = DescrFormat.Double;
			firstDescr = descriptions[0];
			secondDescr = descriptions[1];
		}

		// Update Double or Single
		if (expectedFormat == DescrFormat.Double) {
			UpdateDoubleDescription(firstDescr, secondDescr);
		} else {
			UpdateSingleDescription(mainDescr);
		}	
	}

	/// <summary>
	/// If either message is null, both are replaced by translated lemmas from GetDescriptionLemmas,
	/// so a subclass using the Double format needs to override it; the base version returns null.
	/// </summary>
	private void UpdateDoubleDescription(string _msg1 = null, string _msg2 = null) {
		if (_msg1 == null || _msg2 == null) {
			IPair<string, string> description = GetDescriptionLemmas();
			_msg1 = TextManager.Translate(description.First);
			_msg2 = TextManager.Translate(description.Second);
		}

		UpdateDescription(_msg1, _msg2);
	}
	
	/// <summary>
	/// A null message falls back to the translated GetSingleDescriptionLemma, which a subclass
	/// using the Single format needs to override.
	/// </summary>
	private void UpdateSingleDescription(string _msg = null) {
		if (_msg == null) {
			_msg = TextManager.Translate(GetSingleDescriptionLemma());
		}

		UpdateDescription(_msg);
	}

	/// <summary>
	/// Gets the external descriptions from the promo system cache.
	/// </summary>
	/// <returns>The external descriptions.</returns>
	private IList<string> GetExternalDescriptions() {
		// Returns an empty list when there is no offer, when the meta is missing or when the
		// lookup throws, so UpdateDescription then falls back to the lemmas.
		if (m_offer != null) {

			try {
				AbstractPromoMeta meta = ServicesByType.GetService<IPromoMetaStorage>().GetMeta(m_offer.OfferID);

				if (meta != null) {
					// Splitear y usar las descripciones custom
					string customDescription = meta.GetParam<string>("eng_offer_descr", string.Empty);
	
					// An absent eng_offer_descr param defaults to an empty string before the
					// split.
					return StringUtils.Split(customDescription, "[p]", StringSplitOptions.RemoveEmptyEntries).ToList();
				} else {
					return new List<string>();
				}
			} catch (Exception e) {
				Logger.Error("Error while retrieving panel description to offer '" + m_offer.OfferID + "' custom descr. Will use default.");
				return new List<string>();
			}
		}

		return new List<string>();
	}

	/// <summary>
	/// Updates the descriptions
	/// </summary>
	protected void UpdateTitle(string _msg) {
		// Titles are shown upper-cased regardless of how the lemma or offer text is written.
		m_titleLbl.text = _msg.ToUpper();
	}

	/// <summary>
	/// Shows both dual labels and hides the single label if the prefab has one.
	/// </summary>
	protected void UpdateDescription(string _msg1, string _msg2) {
		m_descLabel1.text = _msg1;
		m_descLabel2.text = _msg2;

		// Mostrar dual, ocultar single
		m_descLabel1.gameObject.SetActive(true);
		m_descLabel2.gameObject.SetActive(true);

		if (m_descLabelSingle != null) {
			m_descLabelSingle.gameObject.SetActive(false);		
		}
	}

	/// <summary>
	/// Shows the single label and hides whichever dual labels exist.
	/// </summary>
	protected void UpdateDescription(string _msg) {
		m_descLabelSingle.text = _msg;

		// Mostrar single, ocultar dual
		m_descLabelSingle.gameObject.SetActive(true);

		if (m_descLabel1 != null) {
			m_descLabel1.gameObject.SetActive(false);
		}

		if (m_descLabel2 != null) {
			m_descLabel2.gameObject.SetActive(false);
		}
	}

	#endregion

	#region Helpers
	
	/// <summary>
	/// The token price, the IAP trait check and the offer discount read this ID. The purchase
	/// calls, the IAP price label and analytics use OriginalResourceID.
	/// </summary>
	protected string PurchasableResourceID {
		get {
			return ShopUtils.GetPurchasableItemID(OriginalResourceID);
		}
	}

	/// <summary>
	/// Builds a new wrapper on every access, so each read queries the resource store again.
	/// </summary>
	private Brimenex.Content.Core.FriendlyGameResource PurchasableResourceObj {
		get {
			// Find del original
			Brimenex.Resources.GameResource res = Luminus.Instance.GetResource(PurchasableResourceID);
			return new Brimenex.Content.Core.FriendlyGameResource(res);
		}
	}
	
	protected string OriginalResourceID {
		get {
			return m_resourceID;
		}
	}

	private Brimenex.Content.Core.FriendlyGameResource OriginalResourceObj {
		get {
			// Find del original
			Brimenex.Resources.GameResource res = Luminus.Instance.GetResource(OriginalResourceID);
			return new Brimenex.Content.Core.FriendlyGameResource(res);
		}
	}

	// Referencias a los elementos visuales del panel
	private Transform FooterWidget {
		get {
			return transform.Find("footer_widget").Find("footer_tbl");
		}
	}

	protected IAction OnPurchaseComplete {
		get {
			return m_onPurchaseComplete;
		}
	}

	protected IAction OnVideoComplete {
		get {
			return m_onVideoWatched;
		}
	}

	/// <summary>
	/// True when the purchasable resource has the IAP trait; that decides whether EnableShopCustom
	/// enables IAPs.
	/// </summary>
	private bool ShouldEnableIAPs {
		get {
			// Find del original
			FriendlyGameResource res = PurchasableResourceObj;
			
			if (res == null) {
				return false;
			}
			
			// Find de sus traits
			return res.HasTrait(ContextConsts.kTraitIAP);
		}
	}

	#endregion
	
	#region Event Handlers

	/// <summary>
	/// The button shows the store price of the original resource ID once the IAP info arrives.
	/// </summary>
	private void HandleIAPInfoReady(ZENLALIA.Store.IAPInfoReady _event) {
		string itemID = OriginalResourceID;

		// Actualizamos el botón de price
		UpdatePurchaseBtn(GetIAPProductPrice(itemID));
	}

	private void HandleIAPSuccess(ZENLALIA.Store.IAPSuccess _event) {
		CloseAndMoveForward(m_onPurchaseComplete);
	}

	private void HandleUnlockSuccess(ZENLALIA.Store.UnlockSuccessFullyComplete _event) {
		CloseAndMoveForward(m_onPurchaseComplete);
	}

	private void HandleVideoAdWatched() {
		CloseAndMoveForward(m_onVideoWatched);
	}

	#endregion
	

	#region Button handler

	/// <summary>
	/// The click sound plays even when touches are disabled; the analytics and the trial action run
	/// only when TouchesEnabled is true.
	/// </summary>
	public void OnFreeTrial() {
		PlayButtonSound();
		
		if (TouchesEnabled) {
			ZENLALIAAnalytics.instance.TryFeatureForFree(OriginalResourceID);

			m_onTryForFree.Execute();
		}
	}

	public void OnVideoTrial() {
		PlayButtonSound();
		
		if (TouchesEnabled) {
			WatchVideoAd();
		}
	}

	public void BuyIAP() {
		PlayButtonSound();

		if (TouchesEnabled) {
			BuyIAPItem(OriginalResourceID);
		}
	}

	public void UnlockFeature() {
		PlayButtonSound();

		if (TouchesEnabled) {
			UnlockItem(OriginalResourceID);
		}
	}

	#endregion

	#region Helper

	/// <summary>
	/// Closes the panel before running the action. A null referrer is recorded as "auto" and a null
	/// action is skipped.
	/// </summary>
	protected void CloseAndMoveForward(IAction _action, string _referrer = null) {
		// Si no hemos especificado razón de cierre, es un auto
		if (_referrer == null) {
			_referrer = "auto";
		}

		Close(_referrer);

		if (_action != null) {
			_action.Execute();	
		}
	}

	/// <summary>
	/// Spawns lemmas for external descriptions if needed.
	/// </summary>
	/// <returns>The description lemmas.</returns>
	protected virtual IPair<string,string> GetDescriptionLemmas() {
		return null;
	}

	protected virtual string GetSingleDescriptionLemma() {
		return null;
	}

	protected virtual void RefreshCustom() {}

	protected virtual void SetupReferencesCustom() {}

	protected virtual void SetupHandlersCustom() {}

	/// <summary>
	/// Required widgets are found by fixed child names and throw if a name is absent. The optional
	/// labels and buttons are wrapped in try/catch, so a missing one leaves its field null. The
	/// footer's starting position is captured here so RepositionFooter can restore it.
	/// </summary>
	private void SetupReferences() {
		m_solidBGButton = transform.FindChild("solidBlackFullScreenBG").GetComponent<UIButton>();
		
		Transform bgWidget = transform.Find("bg");
		
		m_titleLbl = bgWidget.Find("title_lbl").GetComponent<UILabel>();

		try {
			m_descLabel1 = bgWidget.Find("desc_1_lbl").GetComponent<UILabel>();
			m_descLabel2 = bgWidget.Find("desc_2_lbl").GetComponent<UILabel>();
		} catch (Exception e) {
			Logger.Error("Could not find dual descr labels in panel " + PanelID + "." +
				"It will not support dual label descriptions.");
		}

		try {
			m_descLabelSingle = bgWidget.Find("desc_lbl").GetComponent<UILabel>();
		} catch (Exception e) {
			Logger.Error("Could not find single descr label in panel " + PanelID + "." +
				"It will not support single label descriptions.");
		}
		
		m_footerTable = transform.Find("footer_widget").Find("footer_tbl").GetComponent<UITable>();
		m_footerTable.onReposition = RepositionFooter;

		// Save initial pos
		m_initialFooterPos = m_footerTable.transform.localPosition;

		// Must match the handler choice in SetupHandlers so the button found here is the one whose
		// press triggers the matching purchase path.
		string purchaseBtnName = m_purchaseType == PurchaseType.IAP ? "buy_btn" : "unlock_btn";

		m_purchaseBtn = m_footerTable.transform.Find(purchaseBtnName).GetComponent<UIButton>();
		m_purchaseBtnLbl = m_purchaseBtn.transform.FindChild("btn_lbl").GetComponent<UILabel>();

		try {
			// Video
			m_videoTrialBtn = FooterWidget.Find("video_btn").GetComponent<UIButton>();
		} catch (Exception e) {
		}

		try {
			// Botón trial
			m_freeTrialBtn = FooterWidget.Find("trial_btn").GetComponent<UIButton>();
		} catch (Exception e) {
		}

		// Offers
		m_offerExpirationWidget = m_footerTable.transform.Find("offer-expiration").GetComponent<UIWidget>();

		// Ribbon
		m_offerRibbon = bgWidget.Find("offer-tier").GetComponent<UIWidget>();

		// Countdown
		m_offerCountdown = m_offerExpirationWidget.transform.Find("time_long_roller_54").GetComponent<LongTimeRollerPanel>();
		// The countdown roller is initialized once here, before CheckShowCountdown or
		// UpdateCountdown can call ShowTime on it.
		m_offerCountdown.Initialize();

		SetupReferencesCustom();

		// Set after SetupReferencesCustom, so a subclass cannot change the footer alignment from
		// that hook.
		m_footerTable.cellAlignment = UIWidget.Pivot.Center;
	}

	/// <summary>
	/// Handlers are bound by method name through EventDelegate, so renaming OnClose, BuyIAP,
	/// UnlockFeature, OnFreeTrial or OnVideoTrial silently breaks the binding.
	/// </summary>
	private void SetupHandlers() {
		// Cierre
		m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClose"));

		// Purchase
		string purchaseHandler = m_purchaseType == PurchaseType.IAP ? "BuyIAP" : "UnlockFeature";
		m_purchaseBtn.onTouchOff.Add(new EventDelegate(this, purchaseHandler));

		// Free Trial
		if (m_freeTrialBtn != null) {
			m_freeTrialBtn.onTouchOff.Add(new EventDelegate(this, "OnFreeTrial"));
		}

		// Video Btn
		if (m_videoTrialBtn != null) {
			m_videoTrialBtn.onTouchOff.Add(new EventDelegate(this, "OnVideoTrial"));
		}

		SetupHandlersCustom();
	}

	/// <summary>
	/// Both trial buttons start hidden; the subclass enable calls bring them back.
	/// </summary>
	private void UpdateVisibleControls() {

		// Ocultamos todos los botones
		if (m_videoTrialBtn != null) {
			HideFooterElement(m_videoTrialBtn);
		}
		
		if (m_freeTrialBtn != null) {
			HideFooterElement(m_freeTrialBtn);
		}
	}

	private void UpdatePurchaseBtn(string _text) {
		m_purchaseBtnLbl.text = _text;
	}

	/// <summary>
	/// Descarga el video de recompensa
	/// </summary>
	private void WatchVideoAd() {
		// Logs the trial request and asks for a single rewarded ad; completion comes back as the
		// RewardedAdsShownCompletely event handled in notifyCustom.
		ZENLALIAAnalytics.instance.WatchVideoForTrial(PanelID, m_videoResourceID);
		ShowRewardedAd(1, m_videoPlacementID, m_videoResourceID);
	}

	#region Overrideable Methods

	protected virtual void OnPanelEnabled(){}
	protected virtual void OnPanelDisabled(){}

	#endregion

	#region Virtual cost

	/// <summary>
	/// Si el modo es virtual, cambiamos el botón
	/// </summary>
	private void CheckSetVirtualPrice() {
		// In Unlock mode the label shows the "tokens" count of the purchasable resource's virtual
		// cost. In IAP mode the label is filled later by HandleIAPInfoReady.
		if (m_purchaseType == PurchaseType.Unlock) {
			int price = PurchasableResourceObj.VirtualCost.GetResourceCount("tokens");
			UpdatePurchaseBtn(price.ToString());
		}
	}

	#endregion

	#region Offers

	/// <summary>
	/// The expiration widget is hidden first, so it comes back only for an offer that expires. The
	/// ribbon shows whenever any offer is attached.
	/// </summary>
	private void CheckShowOffer() {
		HideFooterElement(m_offerExpirationWidget);

		if (m_offer == null) {
			m_offerRibbon.gameObject.SetActive(false);
			return;
		}

		// Mostramos la pcta
		m_offerRibbon.gameObject.SetActive(true);
	
		UpdateRibbon();
		CheckShowCountdown();
	}

	private void CheckShowCountdown() {
		// A non-expiring offer keeps its ribbon but gets no countdown or tick.
		if (!m_offer.Expires) {
			return;
		}

		// The start time is reset on every refresh.
		m_initialTime = DateTime.UtcNow;

		ShowFooterElement(m_offerExpirationWidget);
		UpdateCountdown();

		TickHelper.RemoveReceiver(m_countdownInterval);
		// Replaces any previous interval so repeated refreshes do not stack tick receivers.
		m_countdownInterval = TickHelper.SetInterval (TimeSpan.FromSeconds (1), UpdateCountdown);
	}

	private void UpdateRibbon() {
		// Writes the rendered discount for the purchasable resource into the first UILabel under
		// the ribbon.
		m_offerRibbon.GetComponentInChildren<UILabel>().text = ZENLALIA.Store.StoreUtils.GetRenderedOfferDiscount(PurchasableResourceID);
	}

	#endregion

	#region Utils Delegates

	private void ShowFooterElement(MonoBehaviour _widget) {
		_widget.gameObject.SetActive(true);
	}

	private void HideFooterElement(MonoBehaviour _widget) {
		_widget.gameObject.SetActive(false);
	}

	private void RepositionFooter() {
		AbstractPanel.RepositionTableElements(m_footerTable, m_initialFooterPos);
	}

	private void PlayButtonSound() {
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);
	}

	/// <summary>
	/// The optional delta lets this serve both as a direct call and as the tick callback; the value
	/// is ignored.
	/// </summary>
	private void UpdateCountdown(float _dt = 0) {
		m_offerCountdown.ShowTime(OfferUtils.TimeToExpiration (m_offer, SW.LastAccessProvider, m_initialTime));
	}

	#endregion

	#endregion
}
