using UnityEngine;
using System.Collections.Generic;
using System;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Utils;
using Event = ValleRia.Events.Event;
using Logger = ValleRia.Logging.Logger;

/// <summary>
/// Shows the items from ItemsOrdered as a two-row grid of tiers and sends each tier press to IAP,
/// token unlock, rewarded video or a subclass hook.
/// </summary>
public abstract class AbstractTierShopPanel : ShopPanel {

	#region Consts

	// Posiciones de los tiers
	private const float TIER_X_OFFSET = 138f;
	private const float TIER_X_WIDTH = 268f;
	private const float TIER_Y_OFFSET = 175f;
	private const float TIER_Y_HEIGHT = 358f;

	#endregion

	#region Vars

	/// <summary>
	/// Tiers que contiene
	/// </summary>
	private IList<ShopTier> m_shopTiers = new List<ShopTier>();

	/// <summary>
	/// Items que se deben mostrar en orden
	/// </summary>
	protected abstract IList<string> ItemsOrdered { get; }

	/// <summary>
	/// Ids de los items en el orden recibido.
	/// Guardados en un array indexable.
	/// </summary>
	private IList<string> m_itemIDs;

	/// <summary>
	/// Contenedor de los tiers
	/// </summary>
	private UIScrollView m_scrollView;

	#endregion

	#region Public Interface

	/// <summary>
	/// Order matters: item IDs must be stored before tiers are built from them, and tiers must
	/// exist before special tiers are customised.
	/// </summary>
	protected sealed override void InitializeShopCustom() {
		SetupItemIDs();
		SetupReferences();

		SetupSpecialTiers();

		// Init childs
		InitializeTierShopCustom();
	}

	#endregion

	#region Setup

	/// <summary>
	/// Guarda los ids de los elementos en la tienda.
	/// </summary>
	private void SetupItemIDs() {
		// The list is kept as given, so its order sets each tier's grid slot.
		m_itemIDs = ItemsOrdered;
	}

	/// <summary>
	/// Guarda las referencias de nuestros objetos en unity.
	/// </summary>
	private void SetupReferences() {
		UIPanel contentsPanel = transform.Find("store-contents_panel").GetComponent<UIPanel>();

		// Scroll de la tienda
		m_scrollView = contentsPanel.GetComponent<UIScrollView>();
		// Momentum with a spring and constrain-on-drag keep dragging inside the content bounds.
		m_scrollView.springTime = 0.25f;
		m_scrollView.scrollWheelFactor = 1;
		m_scrollView.constrainOnDrag = true;
		m_scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;

		Transform grid = contentsPanel.transform.Find("grid-layout");

		// Creamos los tiers necesarios
		GameObject storeTierPrefab = Resources.Load<GameObject>("Prefabs/Panels/StoreTier");
		// One tier per item ID; the tier at index i always matches m_itemIDs[i].
		for (int i = 0; i < m_itemIDs.Count; i++) {
			AddTier(grid.gameObject, storeTierPrefab, i);
		}

		// Inicializamos la apariencia de los tiers
		for ( int i = 0; i < m_shopTiers.Count; i++) {
			// Tiers are all created and placed before any is initialised.
			m_shopTiers[i].Initialize(GetItemID(i), OnTierPressed);
		}
	}

	/// <summary>
	/// Añade un Tier a la tienda.
	/// </summary>
	/// <param name="_parent">Parent.</param>
	/// <param name="_prefab">Prefab del Tier.</param>
	/// <param name="_index">Posición del tier.</param>
	private void AddTier(GameObject _parent, GameObject _prefab, int _index) {
		ShopTier tier = NGUITools.AddChild(_parent, _prefab).GetComponent<ShopTier>();

		// Nombre
		string itemID = GetItemID(_index);
		// The GameObject is named after its item ID so it can be told apart in the hierarchy.
		tier.name = itemID;

		// Posición
		tier.transform.localPosition = GetTierCoordsByIndex(_index);

		m_shopTiers.Add(tier);
	}

	/// <summary>
	/// Dado un índice de item, devuelva la posición en el grid en unidades
	/// </summary>
	/// <returns>The tier unit coords by index.</returns>
	/// <param name="_index">Index.</param>
	private IPair<int, int> GetTierUnitCoordsByIndex(int _index) {
		// Fills columns first, two rows each: index 0 gives (0,0), 1 gives (0,1), 2 gives (1,0)
		// and 5 gives (2,1).
		int x;
		int y;

		x = (int)Math.Floor (_index / 2f);
		y = _index % 2;

		return new Pair<int, int>(x, y);
	}

	/// <summary>
	/// Devuelve las coordenadas del Tier en el panel.
	/// </summary>
	/// <returns>The tier coords by index.</returns>
	/// <param name="_index">Index.</param>
	private Vector3 GetTierCoordsByIndex(int _index) {
		IPair<int, int> unitCoords = GetTierUnitCoordsByIndex(_index);

		// Columns step right by 268 from x 138 and rows step down by 358 from y 175; index 3 lands
		// at (406, -183).
		return new Vector3(TIER_X_OFFSET + (unitCoords.First * TIER_X_WIDTH), TIER_Y_OFFSET - (unitCoords.Second * TIER_Y_HEIGHT), 0);
	}

	/// <summary>
	/// Customizes the specialized tiers.
	/// </summary>
	private void SetupSpecialTiers() {
		// Only tiers whose resource is a video reward item get the number of ads needed for the
		// reward.
		foreach (ShopTier tier in m_shopTiers) {
			if (ShopUtils.IsVideoRewardItem(tier.ResourceID)) {
				tier.EnableRewardedAds(ShopUtils.AdsForReward(tier.ResourceID));
			}
		}
	}

	#endregion

	#region Actions

	/// <summary>
	/// Handler de pulsación de los tiers
	/// </summary>
	/// <param name="_tier">Tier.</param>
	private void OnTierPressed(ShopTier _tier) {
		string resourceID = _tier.ResourceID;
		// Purchase types with no case here fall through to OnTierPressedCustom.
		switch (ShopUtils.GetPurchaseTypeByResource (resourceID)) {
		case ShopUtils.TierActionType.IAP:
			BuyIAPItem(resourceID);
			break;
		case ShopUtils.TierActionType.VirtualPurchase:
			UnlockItem(resourceID);
			break;
		case ShopUtils.TierActionType.RewardedVideo:
			WatchRewardedVideo(_tier.ResourceID, _tier.VideoAdsForReward);
			break;
		default:
			OnTierPressedCustom(_tier);
			break;
		}
	}

	/// <summary>
	/// Se pasa el video de recompensa
	/// </summary>
	/// <param name="_rewardID">Resource ID de la recompensa.</param>
	/// <param name="_totalAds">Total de anuncios a pasar.</param>
	private void WatchRewardedVideo(string _rewardID, int _totalAds) {
		// Analytics is logged before the ad is shown, so it is also logged when the ad fails to
		// play.
		ZENLALIA.ZENLALIAAnalytics.instance.WatchAdForTokenReward(_rewardID);
		ShowRewardedAd(_totalAds, ShopUtils.AdPlacementByResource(_rewardID), _rewardID);
	}

	#endregion

	#region Footer

	/// <summary>
	/// Called when the shop is disabled. m_shopTiers still holds the destroyed tiers afterwards.
	/// </summary>
	private void DestroyTiers() {
		foreach (ShopTier tier in m_shopTiers) {
			tier.Destroy();
		}
	}

	#endregion

	#region AbstractPanel Overrides

	protected sealed override void EnableShopCustom() {
		// IAPs are enabled once if at least one item needs real money; the loop stops at the first
		// match.
		foreach (string itemID in m_itemIDs) {
			if (ShopUtils.GetResource(itemID).RequiresRealMoney()) {
				EnableIAPs();
				break;
			}
		}

		EnableTierShopCustom();
	}

	protected sealed override void DisableShopCustom() {
		DestroyTiers();
		DisableTierShopCustom();
	}

	#endregion

	#region Optional Behaviour Overrides

	protected virtual void InitializeTierShopCustom() {}
	protected virtual void EnableTierShopCustom() {}
	protected virtual void DisableTierShopCustom() {}
	protected virtual void RefreshTierShopCustom() {}
	protected virtual void notifyTierShopCustom(Event _event) {}

	#endregion

	#region Event handling overrides

	protected sealed override void notifyCustom(Event _event) {
		// After a rewarded ad finishes, a follow-up action is built that can replay the ad, which
		// is how multi-ad rewards advance.
		if (_event.type == "RewardedAdsShownCompletely") {
			ZENLALIA.RewardedAdsShownCompletely rewardCompletelyEvent = _event as ZENLALIA.RewardedAdsShownCompletely;

			ZENLALIA.Flow.ActionFactory.CreateWatchAnotherRewardedAd(rewardCompletelyEvent.RewardID, new DelegateAction(() => ReplayRewardedAd())).Execute();
		}

		// Subclasses get every event, including the one handled above.
		notifyTierShopCustom(_event);
	}

	#endregion

	#region To Be Implemented

	/// <summary>
	/// Overrideable tier pressing
	/// </summary>
	/// <param name="_tier">Tier.</param>
	protected virtual void OnTierPressedCustom(ShopTier _tier) {
		Logger.Notice("Unhandled tier action: " + _tier.ResourceID);
	}

	#endregion

	protected sealed override void Refresh() {
		foreach (ShopTier tier in m_shopTiers) {
			tier.Refresh();
		}

		RefreshTierShopCustom();
	}

	#region Accesors

	private ShopTier GetItem(int _index) {
		return m_shopTiers[_index];
	}

	private string GetItemID(int _index) {
		return m_itemIDs[_index];
	}

	#endregion
}
