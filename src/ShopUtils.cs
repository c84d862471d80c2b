using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Store;
using Brimenex.Content.Core;
using Brimenex.Core;
using ValleRia.Application;
using ValleRia.AppStores;
using ValleRia.ExpiringAccess;
using ValleRia.Offers;
using Action = System.Action;

//Utility functions used across multiple store elements (Cars and store items in the future)
public static class ShopUtils
{
	// Types of Actions that a tier in the shop might take when clicking.
	public enum TierActionType {
		/// <summary>
		/// Numeric values are explicit. Keep them stable if they are stored or compared as ints.
		/// </summary>
		NoPurchase = 0,		// No purchase, might do some other action
		IAP = 1,					// IAP
		VirtualPurchase = 2,		// Lumcoins or energy...
		RewardedVideo = 3,			// Watch a video and then get a reward
		AccountCreation = 4,		// Create a new account
	};

	public static IList<string> VIDEO_TIER_RESOURCES = new List<string>() {	// Video resources that tiers will be able to grant
		"VideoTokenReward",
		"VideoEnergyReward",
	};

	public static bool IsVideoRewardItem (string _resourceID) {
		return VIDEO_TIER_RESOURCES.Contains(_resourceID);
	}

	// Get a resource by its ID
	public static FriendlyGameResource GetResource(string _resourceID) {
		// A new wrapper is built on every call. Callers don't share state through it.
		return new FriendlyGameResource(Luminus.Instance.GetResource(_resourceID));
	}

	// Get a Product by resource ID
	public static Product
		GetProductFromResource(string _resourceID) {
		return ACBIAPHelper.Instance.GetProductFromResourceID(_resourceID);
	}

	// Get a dictionary with all available Products sorted by Resource ID
	public static IDictionary<string, Product> GetProductsByResourceID() {
		return ACBIAPHelper.Instance.GetAllProductsByResourceID();
	}

	public static string GetIAPProductPrice(string _originalResourceID) {
		string outValue;
		Product tempProd = GetProductFromResource( GetPurchasableItemID(_originalResourceID) );
		
		outValue = StoreUtils.GetRenderedPrice(tempProd);
		// A null or empty rendered price, for example when the store has no product, falls back to
		// a localized "not available" text.
		if (string.IsNullOrEmpty(outValue)) {
			outValue = TextManager.Translate("product_not_available");
		}
		return outValue;
	}
	
	public static string GetRewardedAdTierDescr(int _totalAds) {
		// Exactly one ad uses the singular lemma. Any other count is formatted into the plural
		// one, e.g. 3 gives "msgVideoAdPriceLabel" with 3.
		if(_totalAds == 1) {
			return TextManager.Translate("msgVideoAdPriceLabelSingular");
		}
	
		return string.Format( TextManager.Translate("msgVideoAdPriceLabel"), _totalAds);
	}

	// Try to update a label in parent store tier to reflect available unlockables
	public static bool RefreshUnlockablePriceLabel(string _resourceID, UILabel _priceLabel, UILabel _ownedLabel, UISprite _ownedRibbonSprite) {
		// We focus on unlockables
		if( !ZENLALIALumHelper.Instance.IsResourceNonConsumable(_resourceID) ) return false;
		
		// Check if already unlocked
		if(ZENLALIALumHelper.Instance.IsFeatureUnlocked(_resourceID)) {
			// Don't use the same label for both the owned and the price, especially since one
			// of the two might represent a price and the other not (See "cars" tab in shop, who
			// initializes both fields to the same value and then rely on the method to update the
			// right label (ownedLabel for cars). If done for another case it might or might not involve further
			// changes)
			if (_priceLabel != _ownedLabel) {
				_priceLabel.gameObject.SetActive(false);
				_ownedLabel.gameObject.SetActive(true);
				if (_ownedRibbonSprite != null) _ownedRibbonSprite.gameObject.SetActive(true);
			} else	_priceLabel.text = TextManager.Translate("msgOwned");
			
			// Null checks let callers pass no ribbon.
			if (_ownedRibbonSprite != null) _ownedRibbonSprite.alpha = 1;

			return true; // Updated
		}

		// We're working with a unlockable. Retrieve cost
		string resourceID = GetPurchasableItemID(_resourceID);

		// Default lockable state: Show lock + price in label
		int unlockCost = ZENLALIALumHelper.Instance.GetUnlockCost(resourceID);
		// The cost is read for the purchasable id, so an active offer's cost is shown, not the
		// base item's.
		_priceLabel.text = " " + unlockCost;
			
		if (_priceLabel != _ownedLabel) {
			// Show price...
			_priceLabel.gameObject.SetActive(true);
			
			// ...hide Owned label
			_ownedLabel.gameObject.SetActive(false);
		}
		
		if(_ownedRibbonSprite != null) _ownedRibbonSprite.alpha = 0;

		return true;
	}

	// Try to update a label in parent store tier to reflect available IAPs
	// Returns whether the operation was successful
	public static bool RefreshIAPPriceLabel(string _resourceID, UILabel _priceLabel, UILabel _statusLabel, UISprite _statusRibbon) {
		return RefreshIAPPriceLabel(_resourceID, GetIAPProductPrice( _resourceID ), _priceLabel, _statusLabel, _statusRibbon);
	}

	public static bool RefreshIAPPriceLabel(string _resourceID, string _price, UILabel _priceLabel, UILabel _statusLabel, UISprite _statusRibbon) {
		// Returns false only for non-IAP resources, so callers can fall through to the unlockable
		// path. Every IAP returns true, owned or not.
		if( !ZENLALIALumHelper.Instance.IsResourceIAP(_resourceID) ) return false;

		// Update price
		_priceLabel.text = _price;

		// Check if user already owns an active product
		string currentState = null;
		// An active timed access takes precedence over permanent ownership, so the label shows
		// "active" rather than "owned".
		if (ServicesByType.GetService<IExpiringAccessProvider>().IsFeatureActive(_resourceID)) {
			currentState = TextManager.Translate("msgActive");
		} else if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(_resourceID)) {
			currentState = TextManager.Translate("msgOwned");
		}

		bool resourceOwned = currentState != null;
		
		// Prepare label based on ownership state
		_priceLabel.gameObject.SetActive(true);
		// The ribbon is reset to hidden before deciding, so re-calls after ownership ends don't
		// leave it visible.
		if (_statusRibbon != null) _statusRibbon.alpha = 0;
		
		if (resourceOwned) {
			// Update text
			_priceLabel.gameObject.SetActive(false);
			_statusLabel.gameObject.SetActive(true);
			_statusLabel.text = currentState;
			if (_statusRibbon != null) _statusRibbon.alpha = 1;
		}

		return true;
	}

	// GETTERS FOR NON-RESOURCE IDENTIFIERS (e.g. ItemID, OfferID)

	// After reaching this method, we need to know what we're actually going to
	// purchase: the original resource, or a different one as a consequence
    // of checking offers.
	public static string GetPurchasableItemID(string _resourceID) {
		Offer offer = ServicesByType.GetService<IOfferMgr>().GetBestOfferForItem(_resourceID);
		return offer == null ? _resourceID : offer.PurchasableItemID;
	}

	// Return the offer available for some (productID, resourceID)
	public static string GetOfferItemID(string _resourceID) {
		Offer offer = ServicesByType.GetService<IOfferMgr>().GetBestOfferForItem(_resourceID);
		return (offer == null) ? _resourceID : offer.OfferID;
	}

	// Return the original item ID from some item ID, even if offered
	public static string GetOriginalItemID(string _resourceID) {
		IOfferMgr offerMgr = ServicesByType.GetService<IOfferMgr>();
		return offerMgr.GetOriginalItemID(_resourceID);
	}
	
	// Indicates whether user currently has energy pass
	public static bool IsEnergyPassActive => ExpiringAccessProvider.IsFeatureActive("energy");

	// Eternal Heart is energy pass (So it should have the same effect as user had energy pass)
	public static bool HasEternalHeart => ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass");
	
	// Indicates whether user has full energy
	public static bool IsEnergyFull => ServicesByType.GetService<ZENLALIA.IEnergyMgr>().IsEnergyFull;
	
	// Indicates whether a purchase would be pointless for the user or not.
	public static bool IsPurchasePointless(string _itemID, out string _refusalLemmaID) {
		// Always assigned, so callers get null whenever the purchase is allowed.
		_refusalLemmaID = null;

		// Ignore unrelated items
		if(!IsItemEnergyRelated(_itemID)) {
			return false;
		}

		// Refuse purchase if already have an eternal heart
		if(HasEternalHeart) {
			// Eternal Heart ("FreePass" unlocked) blocks every energy item.
			_refusalLemmaID = "msg_eternal_heart_owned_no_energy_needs";
			return true;
		}

		// See if user has energy pass or premium active (No need to buy energy then)
		if(IsEnergyPassActive) {
			// While an energy pass is active, only these two stay allowed. Everything else depends
			// on whether MonthlyPass is the active one.
			if (_itemID == "FreePass" || _itemID == "EnergyExtension") return false;
			
			// If monthly pass is active then hourly pass and hourly pass extension are useless
			if(ServicesByType.GetService<IExpiringAccessProvider>().IsFeatureActive("MonthlyPass")) {
				_refusalLemmaID = "msg_monthly_premium_active_no_energy_needs";
				return true;
			}else if (_itemID == "MonthlyPass"){
				// Monthly pass is fine
				return false;
			}
			
			_refusalLemmaID = "msg_energy_generator_active_no_energy_needs";
			return true;
		}

		// See if user is full and has no energy pass
		if(IsEnergyFull) {
			// Only instant energy is refused at full energy. Passes and generators stay
			// purchasable.
			if(	_itemID == "VideoEnergyReward"
				|| _itemID == "EnergyRefill")
			{
				_refusalLemmaID = "msg_energy_full";
				return true;
			}
		}
		
		return false;
	}

	// Indicates whether an item ID is related to energy or not
	public static bool IsItemEnergyRelated(string _itemID) {
		// Any id added here moves under the energy rules in IsPurchasePointless and
		// UserEligibleForPurchase.
		switch(_itemID) {
			case "FreePass":
			case "MonthlyPass":
			case "EnergyExtension":
			case "EnergyGenerator":
			case "EnergyRefill":
			case "FreeEnergyRefill":
			case "VideoEnergyReward":
			case "ForcedVideoEnergyReward":
				return true;
		}
		return false;
	}

	// Indicates whether the current user can purchase a given energy-related item or not
	public static bool UserEligibleForEnergyPurchase(string _itemID) {
		// If the user already have eternal heart, nothing left to do
		if (HasEternalHeart) return false;
		
		// If the user has a premium pass, he can only buy energy extension (+5%) or a new pass (+50%)
		if (IsEnergyPassActive) return _itemID == "FreePass" || _itemID == "EnergyExtension";
		
		// Make sure the user does not already own the resource he is trying to buy
		return !ZENLALIALumHelper.Instance.IsFeatureUnlocked(_itemID);
	}

	// Indicates whether current user can make the purchase or not
	public static bool UserEligibleForPurchase(string _itemID) {
		// Energy related stuff is reasonably complex to handle, so handle it separately
		if(IsItemEnergyRelated(_itemID)) {
			// Energy items bypass the generic ownership check while a pass is active, so repeat
			// passes can be bought.
			return UserEligibleForEnergyPurchase(_itemID);
		}
		
		// Make sure the user does not already own the resource he is trying to buy
		return !ZENLALIALumHelper.Instance.IsFeatureUnlocked(_itemID);
	}

	// Return the appropriate buy action given a Resource
	// (We ignore offers here, which are handled separately)
	public static TierActionType GetPurchaseTypeByResource(string _resourceID) {
		FriendlyGameResource resource = GetResource(_resourceID);

		// Rewarded videos first, then prioritize real-money purchases
		if(IsVideoRewardItem(_resourceID)) {
			return TierActionType.RewardedVideo;
		}
		
		if(resource.RequiresRealMoney()) {
			return TierActionType.IAP;
		}

		// See if the item can be purchased with the virtual currencies that the user has.
		if(resource.RequiresVirtualCurrency()) {
			return TierActionType.VirtualPurchase;
		}

		// The next item is a special item. Used to give free tokens to users that transfer their
		// LumCrush account from Web to mobile
		if(_resourceID == "FBConnectReward") {
			return TierActionType.AccountCreation;
		}

		// Return generic empty action by default. HD buttons and stuff
		return TierActionType.NoPurchase;
	}
	
	// Obtain number of ads that are required to get a resource (For now, energy reward is the only
	// one that depends on this value. Tokens always come in bulks of 25 tokens)
	public static int AdsForReward(string _resourceID) {
		// Energy reward
		if (_resourceID == "VideoEnergyReward") {
			// Only energy uses a configurable ad count. Every other item needs one ad.
			return ServicesByType.GetService<ZENLALIA.IAdRewardConfigProvider>().TotalAdsForEnergyUnitReward;
		}
		return 1;
	}

	// Extra ad placements allow to retrieve statistics about different ad placements
	// We are interested in results from buying from energy pack and from tokens pack
	public static string AdPlacementByResource(string _resourceID) {
		if(	_resourceID == "VideoEnergyReward")	return "EnergyReward";
		if( _resourceID == "VideoTokenReward" )	return "TokenReward";
		if( _resourceID == "VideoExtraDailyReward" ) return "ExtraDailyReward";
		if( _resourceID == "ForcedVideoEnergyReward") return "ForcedVideoEnergyReward";
		// Null for any resource without a dedicated placement.
		return null;
	}

	private static IExpiringAccessProvider ExpiringAccessProvider => ServicesByType.GetService<IExpiringAccessProvider>();
}
