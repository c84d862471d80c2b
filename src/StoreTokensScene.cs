/*
 * Shows token packs and a rewarded-video offer on slider pages of three items each, bought through
 * the store client. Enabling the page shows loading gears and asks the client to enable in-app
 * purchases. The client's IAPInfoReady or IAPInfoNotReady event then hides the gears and builds
 * the list, using an empty product list in the not-ready case. The list is read from the resource
 * helper, sorted by a configurable property order, matched to products by IAP id and spread over
 * the pages.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Brimenex.Content.Core;

using ValleRia.Ads;
using ValleRia.Events;
using ValleRia.AppStores;
using ValleRia.Core;

using Event = ValleRia.Events.Event;

public class StoreTokensScene : StorePage, IEventReceiver
{
	const string ORDER_PROPERTY_WORTH = "worth";
	const int ITEMS_PER_PAGE = 3;

	public ScrollingSlider scrollSlider;
	private IList<FriendlyGameResource> m_tokenResources;
	private TokenStoreItem m_currentlyPurchasing;
	private IDictionary<string, Product> m_productByResourceID;
	public float[] originalItemPositions = new float[ITEMS_PER_PAGE];

	protected override void InitializeCustom()
	{
		gameObject.SetActive(true);
	}

	private void InitializeIAPList(IList<Product> _productList)
	{
		m_tokenResources = ZENLALIA.ACBIAPHelper.Instance.GetTokensStoreResources();
		m_tokenResources = SortResources(m_tokenResources);
		SaveIAPProducts(m_tokenResources, _productList);
		InitializeScrollSlider(m_tokenResources.Count);
		UpdateItems();
		scrollSlider.CenterNoAnim();
	}

	private void SaveIAPProducts(IList<FriendlyGameResource> _resources, IList<Product> _productList)
	{
		SW.Logger.Debug("Filling the resources list with " + _resources.Count + " token-store resources");
		// Maps each resource name to the first product whose id equals the resource's IAP id;
		// resources without an IAP id get no entry, and a repeated resource name would make
		// Dictionary.Add throw.
		m_productByResourceID = new Dictionary<string, Product>(_productList.Count);

		foreach (FriendlyGameResource resource in _resources)
		{
			if (string.IsNullOrEmpty(resource.IAPID))
			{
				continue;
			}

			foreach (Product product in _productList)
			{
				if (resource.IAPID.Equals (product.ProductId))
				{
					m_productByResourceID.Add (resource.Name, product);
					break;
				}
			}
		}
	}

	private void InitializeScrollSlider(int _totalResources)
	{
		if(!initialized)
		{
			// Seven resources give ceil(7 / 3.0) = 3 pages named Page1 to Page3, and the slider is
			// built only on the first product load.
			int totalPages = Mathf.CeilToInt(_totalResources / (float)ITEMS_PER_PAGE);
			string[] pages = new string[totalPages];

			for(int i = 0; i < totalPages; i++)
			{
				pages[i] = "Page" + (i + 1);
			}

			scrollSlider.Initialize(pages, pages);
			scrollSlider.SetLastAnchor(0);
			initialized = true;
		}
	}

	private void UpdateItems()
	{
		int cursor = 0;
		StoreTokenScrollItem[] scroll_items = scrollSlider.GetItemList<StoreTokenScrollItem>();

		foreach(StoreTokenScrollItem scroll_it in scroll_items)
		{
			// cursor runs on across pages while i counts down, so each page fills slots 3, 2, 1 in
			// list order; with seven resources the last page holds only resource 6, in slot 3.
			for (int i = ITEMS_PER_PAGE - 1; cursor < m_tokenResources.Count && i >= 0; i--, cursor++)
			{
				string tokenResourceName = m_tokenResources[cursor].Name;
				TokenStoreItem item = scroll_it.AddItem(GetProductFromResource(tokenResourceName), tokenResourceName, i + 1);

				// Triggers are added only when missing, so repeated loads don't stack handlers;
				// press, drag and release are passed to the slider so drags that start on an item
				// still scroll it, while click buys.
				if (item != null && item.gameObject.GetComponent<UIEventTrigger>() == null)
				{
					UIEventTrigger trigger = item.gameObject.AddComponent<UIEventTrigger>();
					trigger.onPress.Add(new EventDelegate(scrollSlider, "OnPress"));
					trigger.onDragOver.Add(new EventDelegate(scrollSlider, "OnDrag"));
					trigger.onRelease.Add(new EventDelegate(scrollSlider, "OnRelease"));
					trigger.onClick.Add(new EventDelegate(this, "BuyButtonPressed"));
				}
			}
		}
	}

	private Product GetProductFromResource(string _resourceId)
	{
		Product product = null;

		//in case no IAP will be provided for this resource
		if (m_productByResourceID.TryGetValue(_resourceId, out product))
		{
			return product;
		}

		// Null stands for no product, which is the case for unmatched resources and for everything
		// after IAPInfoNotReady.
		return null;
	}

	private void LoadProductInfo()
	{
		EnableLoadingGears();

		SW.Logger.Info("Will now attempt to load IAP product information");

		if (initialized)
		{
			scrollSlider.CenterNoAnim();
			scrollSlider.SetLastAnchor(0);
		}

		EnableIAPs();
	}

	protected override void EnableCustom()
	{
		ZENLALIA.ZENLALIAConnection.Instance.EnteringStore();
		ValleRia.Application.ServicesByType.GetService<IAdPublisher>().AddListener(this);
		LoadProductInfo();
	}

	protected override void DisableCustom()
	{
		gameObject.SetActive(false);
		ValleRia.Application.ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
	}

	public void BtnRestorePurchasesTapped()
	{
		EnableLoadingGears();
		RestoreIAPs();
	}

	//---- BUY ITEM ------------------------------------------------------------//
	public void BuyButtonPressed()
	{
		if(!isTouchEnabled) return;

		SoundManager.instance.PlaySoundOnce(SND_BUTTON_CLICK);
		m_currentlyPurchasing = CurrentlyTouchedItem;
		HandleItemAction(CurrentlyTouchedItem);
	}

	private void HandleItemAction(TokenStoreItem _item)
	{
		string resourceId = _item.GetItemId();

		// Only the "VideoTokenReward" resource plays an ad, and any other id goes to a purchase of
		// its matched product.
		if(resourceId == "VideoTokenReward")
		{
			WatchRewardewdVideo(resourceId);
		}
		else
		{
			BuyIAPItem(GetProductFromResource(resourceId));
		}
	}

	//---- ADVERTISEMENTS ------------------------------------------//
	void WatchRewardewdVideo(string _rewardID)
	{
		const int totalAdsDaily = 1;
		const string PLACEMENT = "TokenReward";
		int maxRetrey = 2; //if play failed or cancelled retry twice
		ShowRewardedAd(totalAdsDaily, PLACEMENT, _rewardID, maxRetrey);
	}

	void BuyIAP(TokenStoreItem _item)
	{
		EnableLoadingGears();
		BuyIAPItem(GetProductFromResource(_item.GetItemId()));
	}

	private TokenStoreItem CurrentlyTouchedItem
	{
		// Reads the TokenStoreItem on the object under the current touch, which is the clicked
		// item because this runs from that item's click trigger.
		get { return UICamera.currentTouch.current.GetComponent<TokenStoreItem>(); }
	}

	private IList<FriendlyGameResource> SortResources(IList<FriendlyGameResource> _resources)
	{
		// The order is a comma-separated list of properties, checked in turn until one of them
		// tells the two resources apart.
		string raw_properties = Brimenex.Core.Luminus.Instance.GetRuntimeEnvironmentVar
			(_varID: "token_store_tier_order", _fallback: "free-tokens,!non-consumable,worth");
		var property_order = new List<string>(raw_properties.Split(','));

		List<FriendlyGameResource> sorted = _resources.ToList();
		sorted.Sort((FriendlyGameResource x, FriendlyGameResource y) =>
		{
			int score = 0;
			foreach (string property in property_order)
			{
				string p = property;
				var a = x;
				var b = y;

				// A leading "!" swaps the pair, which reverses that property's order.
				if (p.Substring(0, 1) == "!")
				{
					a = y;
					b = x;
					p = p.Substring(1);
				}

				if (p == ORDER_PROPERTY_WORTH)
				{
					// worth sorts ascending by token count, so a 100-token pack comes before a
					// 500-token one.
					score = a.VirtualWorth.GetResourceCount("tokens").CompareTo(b.VirtualWorth.GetResourceCount("tokens"));
				}
				else
				{
					// For a trait, b's value is compared with a's, so resources with the trait
					// come first; under the fallback order free-tokens come first and
					// non-consumable ones last.
					score = b.HasTrait(p).CompareTo(a.HasTrait(p));
				}

				if (score != 0)
				{
					break;
				}
			}
			return score;
		});
		return sorted;
	}

	public override string GetTitleName()
	{
		return "title-tokens";
	}


	//---- EVENT DISPATCHER -----------------------------------------------//

	protected override void notifyCustom(Event _event)
	{
		// Every event reaching this hook hides the loading gears first, whatever its type.
		DisableLoadingGears();

		if (_event.type == "IAPInfoReady")
		{
			ZENLALIA.Store.IAPInfoReady infoReady = _event as ZENLALIA.Store.IAPInfoReady;
			InitializeIAPList(infoReady.Products);
		}
		else if (_event.type == "IAPInfoNotReady")
		{
			ZENLALIA.Store.IAPInfoNotReady infoNotReady = _event as ZENLALIA.Store.IAPInfoNotReady;
			InitializeIAPList(new List<Product>());
		}
		else if (_event.type == "UserStateChange")
		{
		}
		else if (_event.type == "ReplayRewardedAds")
		{
			WatchRewardewdVideo("VideoTokenReward");
		}
	}
}
