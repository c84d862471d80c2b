using ZENLALIA;
using ZENLALIA.Flow;
using ZENLALIA.Store;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Ads;
using ValleRia.AppStores;
using ValleRia.AppStores.Events;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Network.Connectivity;
using ValleRia.Utils;
using UnityEngine;
using System.Collections.Generic;
using Event = ValleRia.Events.Event;
using Logger = ValleRia.Logging.Logger;

/// <summary>
/// This class is the base class for all shop panels, and handles a number of tasks 
/// common to all shops.
/// </summary>
public abstract class ShopPanel : AbstractPanel, IEventReceiver, IEventDispatcher
{
    /// <summary>
    /// The type of the panel. Useful for knowing which type of shop
    /// is being used (e.g. for analytics).
    /// </summary>
    public enum Type
    {
        Energy = 1,
        Hearts,
        Tokens,
        GameModes,
        Upgrades,
        RelaxedUpsell,
        EternalHeartUpsell,
        StatsUpsell,
        EnergyExpansion,
        EnergyGenerator,
        MonthlyPass,
        StarterPackOffer
    }
    public abstract Type PanelType
    {
        get;
    }

    /// <summary>
    /// Event dispatcher.
    /// </summary>
    protected EventDispatcher m_dispatcher;

    /// <summary>
    /// The store client that is reponsible for creating/interfacing with the store.
    /// </summary>
    protected StoreClient m_storeClient;

    /// <summary>
    /// The panel custom actions.
    /// </summary>
    private ShopPanelActions m_customActions;

    /// <summary>
    /// Stores the last IAP offer that was requested.
    /// The first element of the pair contains the originally requested offer (item),
    /// and the second element contains the actual purchased offer (offer item).
    /// If the offer is not null, it is used to report the offer item
    /// in the analytics event that confirms the IAP purchase.
    /// </summary>
    private Pair<string, string> m_lastIAPOffer;

    /// <summary>
    /// Refreshes the panel.
    /// </summary>
    protected abstract void Refresh();

    /// <summary>
    /// Enables the shop custom objects / fields / event handlers.
    /// </summary>
    protected abstract void EnableShopCustom();

    /// <summary>
    /// Disables the shop custom objects / fields / event handlers.
    /// </summary>
    protected abstract void DisableShopCustom();

    /// <summary>
    /// Notifies the shop custom objects / fields / event handlers.
    /// </summary>
    protected abstract void notifyCustom(Event _event);

    #region Initialization

    #region Construction / Destruction
    /// <summary>
    /// Constructs a new base shop.
    /// </summary>
    protected ShopPanel()
    {
    }

    /// <summary>
    /// Initializes the shop with the specified actions.
    /// </summary>
    /// <param name="_customActions">The custom actions, or null to use empty ones.</param>
    public void Initialize(ShopPanelActions _customActions = null)
    {
        // A null argument is replaced with an empty action set, so the per-panel callbacks below
        // never need a null check on m_customActions itself.
        m_customActions = _customActions;
        if (m_customActions == null)
        {
            m_customActions = new ShopPanelActions();
        }

        // Clearing the pending offer stops an offer from an earlier session being attributed to a
        // purchase in this one.
        m_lastIAPOffer = null;
        // InitPanel runs after m_customActions is set, so any callback it reaches already has a
        // non-null action set.
        InitPanel();
    }

    /// <summary>
    /// Executed when the panel is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        // The status panel is created in EnableCustom and torn down here, so its lifetime follows
        // this component's destruction rather than each disable.
        StatusPanelManager.DestroyPanel();
    }
    #endregion


    /// <summary>
    /// Handles sub-class-specific initialization.
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void InitializeCustom()
    {
        // Shared shop initialization.
        InitializeStoreProvider();

        // The dispatcher must exist before InitializeShopCustom runs, since sub-classes may
        // register listeners through AddListener there.
        m_dispatcher = new EventDispatcher();
        // This runs before the sub-class hook, so sub-classes can add further close handlers on
        // top of the shared ones.
        SetupOnCloseHandlers();

        InitializeShopCustom();
    }

    /// <summary>
    /// Instantiates the store/request clients used to interact with the store.
    /// </summary>
    protected virtual void InitializeStoreProvider()
    {
        // The IAP policy's second flag is off when the app is configured offline-only; the
        // connectivity detector is the shared Luminus service.
        m_storeClient = new StoreClient(StoreActionProviderFactory.GetDefaultProvider(gameObject),
                                        new SimpleStoreIAPPolicy(true, !AppConfig.LuminusOfflineOnly),
                                        GetConnectivityDetector());
    }
    #endregion

    /// <summary>
    /// Handles sub-class-specific enabling. 
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void EnableCustom()
    {
        // Create the status panel.
        StatusPanelManager.CreatePanel(new StatusPanelOptions(false));

        // Register with store
        m_storeClient.AddListener(this);
        // The store listener is registered before the sub-class hook, so store events can reach
        // notify while custom enabling runs.
        EnableShopCustom();

        // Lets the app know we are entering a store.
        ZENLALIAConnection.Instance.EnteringStore();
    }

    /// <summary>
    /// Handles sub-class-specific disabling. 
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void DisableCustom()
    {
        // Unregister from the store.
        if (m_storeClient != null)
        {
            // The null check covers disabling before InitializeCustom has created the store
            // client.
            m_storeClient.RemoveListener(this);
        }
        DisableShopCustom();
    }

    /// <summary>
    /// Handles sub-class-specific closing.
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void OnCloseCustom()
    {
        SoundManager.instance.PlaySoundOnce("SND_SHOP_PANEL_CLOSE");

        // Destroy the store
        if (m_storeClient != null)
        {
            // The store client is destroyed on close, but it is only created in InitializeCustom;
            // a panel reused after closing would hold a destroyed client.
            m_storeClient.Destroy();
        }

        // Destroy the current shop panel
        ShopPanelManager.DestroyCurrentPanel(PanelID, m_hideLoadingGears);
    }

    #region Actions
    /// <summary>
    /// Handles sub-class-specific on-ready logic.
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void ExecuteOnReadyCustom()
    {
        // Only the local action set is run for ready, closing and closed; the unlock and IAP
        // completions below also run the global set.
        if (m_customActions.OnReady != null)
        {
            m_customActions.OnReady.Execute();
        }
    }

    /// <summary>
    /// Handles sub-class-specific on-closing logic.
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void ExecuteOnClosingCustom()
    {
        if (m_customActions.OnClosing != null)
        {
            m_customActions.OnClosing.Execute();
        }
    }

    /// <summary>
    /// Handles sub-class-specific on-closed logic.
    /// This makes use of the Template Method Pattern.
    /// </summary>
    protected sealed override void ExecuteOnClosedCustom()
    {
        if (m_customActions.OnClosed != null)
        {
            m_customActions.OnClosed.Execute();
        }
    }

    /// <summary>
    /// Get generic action pack.
    /// </summary>
    /// <returns>Returns the generic action pack.</returns>
    protected sealed override PanelActions DefaultActionPack
    {
        get
        {
            return new ShopPanelActions();
        }
    }

    public void ClearCustomActions()
    {
        // Replaces rather than nulls the action set, keeping the no-null rule that the Execute
        // methods rely on.
        m_customActions = new ShopPanelActions();
    }

    /// <summary>
    /// Local actions run first, then global ones, then analytics, so callbacks see state before the
    /// unlock is reported.
    /// </summary>
    private void ExecuteOnUnlockSuccessComplete(UnlockSuccessFullyComplete _event)
    {
        // Local
        if (m_customActions.OnUnlockSuccessComplete != null)
        {
            m_customActions.OnUnlockSuccessComplete.Execute();
        }

        // Global
        if (CustomActions.OnUnlockSuccessComplete != null)
        {
            CustomActions.OnUnlockSuccessComplete.Execute();
        }
        // Analytics
        ZENLALIAAnalytics.instance.ItemUnlocked(_event.ResourceID);
    }

    private void ExecuteOnUnlockFailureComplete()
    {
        // Local
        if (m_customActions.OnUnlockFailureComplete != null)
        {
            m_customActions.OnUnlockFailureComplete.Execute();
        }

        // Global
        if (CustomActions.OnUnlockFailureComplete != null)
        {
            CustomActions.OnUnlockFailureComplete.Execute();
        }
    }

    private void ExecuteOnIAPSuccessComplete(IAPSuccessFullyComplete _event)
    {
        // Local
        if (m_customActions.OnIAPSuccessComplete != null)
        {
            m_customActions.OnIAPSuccessComplete.Execute();
        }

        // Global
        if (CustomActions.OnIAPSuccessComplete != null)
        {
            CustomActions.OnIAPSuccessComplete.Execute();
        }
    }

    private void ExecuteOnIAPFailureComplete()
    {
        // Local
        if (m_customActions.OnIAPFailureComplete != null)
        {
            m_customActions.OnIAPFailureComplete.Execute();
        }

        // Global
        if (CustomActions.OnIAPFailureComplete != null)
        {
            CustomActions.OnIAPFailureComplete.Execute();
        }
    }
    #endregion


    #region Overrideable functions

    /// <summary>
    /// Initializes the shop custom objects / fields / event handlers.
    /// The shop must initialize gameObjects or callbacks
    /// here as necessary.
    /// </summary>
    protected virtual void InitializeShopCustom()
    {
    }

    /// <summary>
    /// Closes the shop custom objects / fields / event handlers.
    /// The shop must clean up gameObjects / delegates here
    /// as necessary.
    /// </summary>
    protected virtual void OnCloseShopCustom()
    {
    }
    #endregion

    #region Helper functions
    /// <summary>
    /// Returns the custom actions property specific to shops.
    /// </summary>
    private ShopPanelActions CustomActions
    {
        get
        {
            return GetPanelActions<ShopPanelActions>();
        }
    }

    /// <summary>
    /// Sets up the OnClose handlers (e.g. when tapped outside of the shop area.)
    /// </summary>
    private void SetupOnCloseHandlers()
    {
        // "OnClose" is looked up by name through NGUI reflection, so renaming the method silently
        // breaks every outside-tap close.
        EventDelegate onClose = new EventDelegate(this, "OnClose");

        // Main screen
        transform.FindChild("solidBlackFullScreenBG").GetComponent<UIButton>().onClick.Add(onClose);

        // Tiers only
        Transform rightTier = transform.FindChild("tier-fake-right");
        if (rightTier != null)
        {
            rightTier.GetComponent<UIButton>().onClick.Add(onClose);
        }

        // Tiers only
        Transform leftTier = transform.FindChild("tier-fake-left");
        if (leftTier != null)
        {
            leftTier.GetComponent<UIButton>().onClick.Add(onClose);
        }
    }

    /// <summary>
    /// The z offset 0.001 is a small nonzero depth that orders this panel's rendering relative to
    /// siblings.
    /// </summary>
    private void BringToFront()
    {
        Vector3 position = gameObject.transform.localPosition;
        position.z = 0.001f; // arbitrary depth
        gameObject.transform.localPosition = position;
    }

    /// <summary>
    /// Refresh a price label attached to a specific resource
    /// and returns whether the purchase could be made. That is, if there are shells enough,
    /// and the resource is available for purchase.
    /// </summary>
    /// <param name="_resourceID">The resource ID.</param>
    /// <param name="_priceLabel">The price label.</param>
    /// <param name="_ownedLabel">The "OWNED" label.</param>
    /// <param name="_ownedRibbonSprite">The "OWNED" ribbon sprite.</param>
    /// <returns>True if there are shells enough, false otherwise.</returns>
    protected bool RefreshUnlockablePriceLabel(string _resourceID, UILabel _priceLabel, UILabel _ownedLabel, UISprite _ownedRibbonSprite)
    {
        return ShopUtils.RefreshUnlockablePriceLabel(_resourceID, _priceLabel, _ownedLabel, _ownedRibbonSprite);
    }

    /// <summary>
    /// Refresh a price label attached to a specific product ID
    /// and returns if the purchase could be made. That is, if the product is
    /// purchasable. This is used for IAPS, which don't depend on how many shells are available (naturally).
    /// </summary>
    /// <param name="_resourceID">The resource ID.</param>
    /// <param name="_priceLabel">The price label.</param>
    /// <param name="_ownedLabel">The "OWNED" label.</param>
    /// <param name="_ownedRibbonSprite">The "OWNED" ribbon sprite.</param>
    /// <returns>True if the IAP could be purchased, false otherwise.</returns>
    protected bool RefreshIAPPriceLabel(string _resourceID, UILabel _priceLabel, UILabel _ownedLabel, UISprite _ownedRibbonSprite)
    {
        // Price text is resolved first so ShopUtils gets a ready string, which is the translated
        // "not available" text when no product exists.
        string priceText = GetIAPProductPrice(_resourceID);

        return ShopUtils.RefreshIAPPriceLabel(_resourceID, priceText, _priceLabel, _ownedLabel, _ownedRibbonSprite);
    }

    /// <summary>
    /// Returns the string representation of an IAP real world price.
    /// </summary>
    /// <returns>The string representation of an IAP real world price.</returns>
    /// <param name="_originalResourceID">The resource ID, which is used
    /// to retrieve the associated IAP product ID </param>
    protected string GetIAPProductPrice(string _originalResourceID)
    {
        // The requested ID is mapped to its purchasable ID first; looking up the raw ID could miss
        // the store product.
        string resourceID = GetPurchasableResourceID(_originalResourceID);
        Product product = GetProductFromResource(resourceID);
        return (product != null)
                ? StoreUtils.GetRenderedPrice(product)
                : TextManager.Translate("product_not_available");
    }

    /// <summary>
    /// Returns the purchasable resource ID from the specified resource ID.
    /// </summary>
    /// <param name="_originalResourceID">The resource ID for which the purchasable
    /// ID is desired.</param>
    private string GetPurchasableResourceID(string _originalResourceID)
    {
        return ShopUtils.GetPurchasableItemID(_originalResourceID);
    }

    /// <summary>
    /// Unlocks an item when the btn is tapped.
    /// </summary>
    /// <param name="_itemID">The ID of the item to unlock.</param>
    protected void UnlockItem(string _itemID)
    {
        string resourceID = ShopUtils.GetPurchasableItemID(_itemID);
        ShowLoadingGears();
        ZENLALIAAnalytics.instance.UnlockItem(resourceID);
        m_storeClient.UnlockItem(resourceID);
    }

    /// <summary>
    /// Enables the IAPs through the store client.
    /// </summary>
    protected void EnableIAPs()
    {
        ShowLoadingGears();
        m_storeClient.EnableIAPs();
    }

    /// <summary>
    /// Restore the already purchased IAPs.
    /// </summary>
    protected void RestoreIAPs()
    {
        ShowLoadingGears();
        ZENLALIAAnalytics.instance.RestoreIAPS();
        m_storeClient.RestoreIAPs();
    }

    /// <summary>
    /// Buys the IAP item.
    /// </summary>
    /// <param name="_originalResourceID">The resource ID of the IAP product.</param>
    protected void BuyIAPItem(string _originalResourceID)
    {
        // Get the real product ID
        string resourceID = ShopUtils.GetPurchasableItemID(_originalResourceID);
        // The lookup uses the purchasable ID, but the null-product message and offer mapping below
        // use the original ID.
        Product productInfo = GetProductFromResource(resourceID);

        // Handle null products
        if (productInfo == null)
        {
            Logger.Warning("The requested product is null. BuyItem() cannot proceed.", null);
            HandleIAPNullProduct(_originalResourceID);
            return;
        }

        string offerResourceID = ShopUtils.GetOfferItemID(_originalResourceID);
        // An offer exists only when the offer mapping returns a different ID; for example,
        // requesting "A" that maps to "A" records no offer.
        bool hasOffer = offerResourceID != _originalResourceID;

        // Only the latest request is kept, so a second purchase started before the first completes
        // replaces the stored offer.
        m_lastIAPOffer = hasOffer
                            ? new Pair<string, string>(_originalResourceID, offerResourceID)
                            : null;

        // Loading gears are shown only once the purchase will really go ahead; the null-product
        // path returns without showing them.
        ShowLoadingGears();
        ZENLALIAAnalytics.instance.PurchaseIAP(resourceID);
        m_storeClient.BuyIAP(productInfo);
    }

    /// <summary>
    /// Shows a video ad and rewards the user with the specified reward.
    /// </summary>
    /// <param name="_totalAds">Total amount of ads.</param>
    /// <param name="_placementID">The placement ID of the ad. Cannot be null.</param>
    /// <param name="_reward">The reward ID.</param>
    /// <param name="_maxRetryCycles">Max retry cycles to wait for ready ads.</param>
    protected void ShowRewardedAd(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2)
    {
        string errorMessage;
        // This check runs before any loading gears or connectivity probe, so a pointless ad never
        // blocks the UI.
        bool isRedundantAdWatching = ShopUtils.IsPurchasePointless(_reward, out errorMessage);
        if (isRedundantAdWatching)
        {
            // Don't watch the ad when the player already has what it's offering
            new ShowNotificationPanel(TextManager.Translate(errorMessage), TextManager.Translate("btnOK")).Execute();
        }
        else
        {
            // Gears are shown before the connectivity probe and hidden on both outcomes, so they
            // never stay on screen after the check.
            ActionFactory.CreateShowLoadingGears().Execute();
            ActionFactory.CreateSilentConnectionBasedAction(
                _onSuccess: new DelegateAction(() =>
                {
                    ActionFactory.CreateHideLoadingGears().Execute();
                    bool adShown = m_storeClient.ShowRewardedAd(_totalAds, _placementID, _reward, _maxRetryCycles);
                    if (!adShown)
                    {
                        // A false return means no ad was ready within the retry cycles, which
                        // triggers a re-cache and a notice.
                        HandleNotEnoughAds(_totalAds, _placementID, _reward, _maxRetryCycles);
                    }
                }),
                _onFailure: new DelegateAction(() =>
                {
                    ActionFactory.CreateHideLoadingGears().Execute();
                    HandleNoConnectionToShowAd();
                }),
                _detector: ValleRia.Application.ServicesByType.GetService<IBroadcastingDetector>())
             .Execute();
        }
    }

    /// <summary>
    /// Replays the last rewarded ad.
    /// </summary>
    protected void ReplayRewardedAd()
    {
        ActionFactory.CreateShowLoadingGears().Execute();
        ActionFactory.CreateSilentConnectionBasedAction(
            _onSuccess: new DelegateAction(() =>
            {
                ActionFactory.CreateHideLoadingGears().Execute();
                // A replay uses the parameters held by the store client, so it only works after
                // ShowRewardedAd has been called on this client.
                bool adShown = m_storeClient.ReplayRewardedAd();
                if (!adShown)
                {
                    HandleNotEnoughAds(
                        m_storeClient.TotalAds,
                        m_storeClient.PlacementID,
                        m_storeClient.RewardID,
                        m_storeClient.MaxRetryCycles);
                }
            }),
            _onFailure: new DelegateAction(() =>
            {
                ActionFactory.CreateHideLoadingGears().Execute();
                HandleNoConnectionToShowAd();
            }),
            _detector: ValleRia.Application.ServicesByType.GetService<IBroadcastingDetector>())
         .Execute();
    }

    /// <summary>
    /// Handle the missing connection when showing an ad.
    /// </summary>
    private void HandleNoConnectionToShowAd()
    {
        // Depth 200 keeps the notice above shop panel widgets.
        GenericPanel.CreateNotificationPanel(TextManager.Translate("msgVideoAdsNoConnection"), TextManager.Translate("btnOK"), null, null)
                     .SetDepth(200);
    }

    /// <summary>
    /// Handle the case where the ads are less than the configured one.
    /// </summary>
    /// <param name="_totalAds">Total amount of ads.</param>
    /// <param name="_placementID">The placement ID of the ad. Cannot be null.</param>
    /// <param name="_reward">The reward ID.</param>
    /// <param name="_maxRetryCycles">Max retry cycles to wait for ready ads.</param>
    private void HandleNotEnoughAds(int _totalAds, string _placementID, string _reward, int _maxRetryCycles)
    {
        IAdPublisher adPublisher = ValleRia.Application.ServicesByType.GetService<IAdPublisher>();
        // All ads are re-cached before the notice is shown, so a later attempt has a better chance
        // of finding a ready ad.
        adPublisher.CacheAllAds();

        GenericPanel.CreateNotificationPanel(TextManager.Translate("msgVideoAdsNotEnough"), TextManager.Translate("btnOK"), null, null).SetDepth(200);
        ZENLALIAAnalytics.instance.NotEnoughAdsForReward(_totalAds, _placementID, _reward, _maxRetryCycles);
    }

    /// <summary>
    /// Handles a null IAP product.
    /// </summary>
    /// <param name="_productID">The ID of the product.</param>
    private void HandleIAPNullProduct(string _productID)
    {
        GenericPanel.CreateNotificationPanel(string.Format(TextManager.Translate("msgItemPurchaseNullProduct"),
                                                            StoreUtils.GetProductName(_productID)),
                                             TextManager.Translate("btnOK"), null, null)
             .SetDepth(200);
    }

    /// <summary>
    /// Shows the loading gears through an action.
    /// </summary>
    protected void ShowLoadingGears()
    {
        ActionFactory.CreateShowLoadingGears().Execute();
    }

    /// <summary>
    /// Hides the loading gears through an action.
    /// </summary>
    protected void HideLoadingGears()
    {
        ActionFactory.CreateHideLoadingGears().Execute();
    }
    #endregion

    #region IEventDispatcher implementation
    public void AddListener(IEventReceiver _listener, int _priority)
    {
        m_dispatcher.AddListener(_listener, _priority);
    }

    public void AddListener(IEventReceiver _listener)
    {
        m_dispatcher.AddListener(_listener);
    }

    public void RemoveListener(IEventReceiver _listener)
    {
        m_dispatcher.RemoveListener(_listener);
    }

    public bool HasListener(IEventReceiver _listener)
    {
        return m_dispatcher.HasListener(_listener);
    }

    public void DispatchEvent(Event _event)
    {
        m_dispatcher.DispatchEvent(_event);
    }
    #endregion

    #region IEventReceiver implementation
    /// <summary>
    /// Processes incoming events, specifically shop-related events.
    /// </summary>
    public void notify(Event _event)
    {
        // Store: IAP information is available.
        if (_event.type == "IAPInfoReady")
        {
            Refresh();
            HideLoadingGears();
        }
        else if (_event.type == "IAPInfoNotReady")
        {
            Refresh();
            HideLoadingGears();
        }

        // Store: product unlocked successfully.
        else if (_event.type == "UnlockSuccess")
        {
            Refresh();
            HideLoadingGears();
        }

        // Store: product unlocked failed.
        else if (_event.type == "UnlockFailure")
        {
            HideLoadingGears();
        }
        else if (_event.type == "UnlockNotEnoughResources")
        {
            HideLoadingGears();
        }
        else if (_event.type == "UnlockNotAllowed")
        {
            HideLoadingGears();
        }

        // Pointless purchase
        else if (_event.type == "PointlessPurchase")
        {
            HideLoadingGears();
        }

        // Store: IAP successfully purchased.
        else if (_event.type == "IAPSuccess")
        {
            // On success the gears are hidden before Refresh, the reverse of the info and unlock
            // branches; analytics follows both.
            HideLoadingGears();
            Refresh();

            IAPSuccess success = _event as IAPSuccess;
            string resourceID = success.ResourceID;

            // There is an offer only if the offer ID is different than the requested item ID.
            if (m_lastIAPOffer != null && m_lastIAPOffer.First == ShopUtils.GetOriginalItemID(success.ResourceID))
            {
                resourceID = m_lastIAPOffer.Second;
            }

            // confirm to analytics that an IAP has been purchased.
            ZENLALIAAnalytics.instance.IAPPurchased(
                Brimenex.Core.Luminus.Instance.GetResource(success.ResourceID).Name,
                success.ProductInfo,
                resourceID,
                false
            );
            
        }

        // Store: IAP failed.
        else if (_event.type == "IAPFailure")
        {
            HideLoadingGears();
        }

        // Check if the purchase was failed or cancelled by the user.
        else if(_event.type == "PurchaseResult")
        {
			PurchaseResult purchaseResult = _event as PurchaseResult;
			// Only results other than Success and Fail hide the gears here, which covers cancellation;
			// Success and Fail are left to the IAPSuccess and IAPFailure events.
			if(purchaseResult.Result != PurchaseResult.Purchase.Success && purchaseResult.Result != PurchaseResult.Purchase.Fail)
			{
                HideLoadingGears();
			}
        }

        // Unlock success was fully complete
        else if (_event.type == "UnlockSuccessFullyComplete")
        {
            UnlockSuccessFullyComplete success = _event as UnlockSuccessFullyComplete;
            ExecuteOnUnlockSuccessComplete(success);
        }

        // Unlock fail was fully complete
        else if (_event.type == "UnlockFailureFullyComplete")
        {
            ExecuteOnUnlockFailureComplete();
        }

        // Store: IAP success was fully complete
        else if (_event.type == "IAPSuccessFullyComplete")
        {
            IAPSuccessFullyComplete success = _event as IAPSuccessFullyComplete;
            ExecuteOnIAPSuccessComplete(success);
        }

        // Store: IAP failure was fully complete
        else if (_event.type == "IAPFailureFullyComplete")
        {
            ExecuteOnIAPFailureComplete();
        }

        // Lum: user state changed (new lum user was created / new local user was loaded)
        else if (_event.type == "UserStateChange")
        {
            Refresh();
        }
        else if(_event.type == "RewardedAdsShownCompletely")
        {
            RewardedAdsShownCompletely rewardEvent = _event as RewardedAdsShownCompletely;
            if(rewardEvent.RewardID == "VideoEnergyReward")
            {
                // Each completed energy video ad adds one to this metric; other reward IDs are not
                // counted.
                ZENLALIALumHelper.Instance.UpdateMetric(Brimenex.GameMetrics.MetricModifyAction.ADD, "collected_energy_ad_reward", "1");
            }
        }
        
        // The sub-class always gets every event after the shared handling, including unhandled
        // types.
        notifyCustom(_event);
    }
    #endregion

    #region IAP functions

    /// <summary>
    /// Gets a Product from a provided resourceID using the IAP helper.
    /// </summary>
    /// <param name="_resourceID">The ID of the shop item to get the product for.</param>
    /// <returns>The Product info</returns>
    protected Product GetProductFromResource(string _resourceID)
    {
        return ACBIAPHelper.Instance.GetProductFromResourceID(_resourceID);
    }

    /// <summary>
    /// Returns a dictionary with all available IAP resource IDs paired with their products.
    /// </summary>
    protected IDictionary<string, Product> GetProductsByResourceID()
    {
        return ACBIAPHelper.Instance.GetAllProductsByResourceID();
    }
    #endregion

    #region Network
    /// <summary>
    /// Gets the connectivity detector used by the game.
    /// </summary>
    /// <returns>A reference to the connectivity detector.</returns>
    protected IBroadcastingDetector GetConnectivityDetector()
    {
        // Fetched by service ID, not by type, unlike the detector passed to the ad connection
        // checks.
        return ServicesByID.GetService<IBroadcastingDetector>("luminus_connectivity_detector");
    }
    #endregion
}
