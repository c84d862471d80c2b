/*
 * Renders one store tile from a store Product and an item id. Initialize stores both and calls
 * UpdateStatus. UpdateStatus hides every layout, wraps the game resource for the id and fills the
 * shared icon, title and price. It then enables one layout based on the resource's traits: Free
 * when the IAP trait is missing, NonConsumable for IAP items with the non-consumable trait (plus
 * an owned label when the feature is unlocked), and a token tier for other IAP items. The chosen
 * kind is kept in m_itemTier for IsFree.
 */
using System.Collections;
using ZENLALIA;
using ZENLALIA.Store;
using ValleRia.AppStores;
using Brimenex.Core;
using Brimenex.Content.Core;
using Brimenex.Resources;
using UnityEngine;

public class TokenStoreItem : MonoBehaviour
{
    /// <summary>
    /// Records which layout UpdateStatus last chose.
    /// </summary>
    public enum itemType {
        Free = 0,
        Token,
        TokenOffer,
        NonConsumable
    }
    
    public UISprite             itemIcon           = default;
    public UILabel              discountLabel      = default;
    public UISprite             frame              = default;
    public UILabel              realMoneyPrice     = default;
    public UILabel              titleLabel         = default;
    public UILabel              freeTokenValue     = default;
    public UILabel              freeDesc           = default;
    public GameObject           freeLayout         = default;
    public UILabel              tokensTokenValue   = default;
    public GameObject           tokensLayout       = default;
    public UILabel              tokensOfferTokenValue     = default;
    public UILabel              tokensOfferTokenPrevValue = default;
    public UILabel              tokensOfferExpiresIn      = default;
    public GameObject           tokensOfferLayout  = default;
    public UILabel              nonconsumableDesc  = default;
    public GameObject           nonconsumableLayout = default;

    private     string                  m_itemId           = null;
    private     Product                 m_product          = null;
    private     itemType                m_itemTier         = itemType.Free;
    /// <summary>
    /// Rebuilt on every UpdateStatus call from m_itemId, and read by TokenWorth and the setup
    /// methods.
    /// </summary>
    private     FriendlyGameResource    m_resource         = null;
    
    /// <summary>
    /// m_itemId must be set before UpdateStatus runs, because the resource lookup, the icon and the
    /// title all come from it.
    /// </summary>
    public void Initialize(Product prod, string itemId)
    {
        m_product = prod;
        m_itemId = itemId;
        UpdateStatus();
    }

    /// <summary>
    /// A null argument keeps the stored product, so the tile can be refreshed without a new
    /// Product.
    /// </summary>
    public void UpdateStatus(Product p = null)
    {
        if (p != null)
        {
            m_product = p;
        }

        // All four layouts are hidden first so that on repeat calls only the one chosen below
        // stays visible.
        freeLayout.SetActive(false);
        tokensLayout.SetActive(false);
        tokensOfferLayout.SetActive(false);
        nonconsumableLayout.SetActive(false);
        
        m_resource = new FriendlyGameResource(Luminus.Instance.GetResource(m_itemId));
        
        // We're on IAP mode! We need to know what type of store item is this.

        SetupCommonData();
        
        var tempTestOffer = false;
        if (m_resource.HasTrait(ContextConsts.kTraitIAP))
        {
            if (tempTestOffer)
            {
                SetupTypeTokenOffer();
            }
            else if (m_resource.HasTrait(ContextConsts.kTraitNonConsumable))
            {
                SetupTypeNonConsumable();

                // Check whether item is owned
                if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(m_itemId))
                {
                    SetupOwned();
                }
            }
            else
            {
                SetupTypeTokenTier();
            }
            
        }
        else
        {
            SetupTypeFree();
        }
    }

    private void SetupCommonData()
    {
        // The icon sprite shares the item id's name, so the atlas needs a sprite with that exact
        // id.
        itemIcon.spriteName = m_itemId;
        titleLabel.text = StoreUtils.GetProductName(m_itemId);
        titleLabel.text = titleLabel.text.ToUpper();
        if (m_product != null)
        {
            realMoneyPrice.text = StoreUtils.GetRenderedPrice(m_product);
        }
        else
        {
            // Without a product there is no rendered price, so a placeholder is shown.
            realMoneyPrice.text = "---";
        }
    }
    
    /// <summary>
    /// Free items show their token worth on the silver frame, and the real-money price label is
    /// hidden.
    /// </summary>
    private void SetupTypeFree()
    {
        m_itemTier = itemType.Free;
        freeLayout.SetActive(true);
        freeTokenValue.text = TokenWorth.ToString();
        freeDesc.text = Description;
        frame.spriteName = "silver-tier";
        realMoneyPrice.gameObject.SetActive(false);
    }

    private void SetupTypeTokenTier()
    {
        m_itemTier = itemType.Token;
        tokensLayout.SetActive(true);
        // The count is read under the "tokens" key of the resource's virtual worth.
        var tokenCount = m_resource.VirtualWorth.GetResourceCount("tokens");
        tokensTokenValue.text = tokenCount.ToString();
    }

    private void SetupTypeTokenOffer()
    {
        m_itemTier = itemType.TokenOffer;
        tokensOfferLayout.SetActive(true);
        tokensOfferExpiresIn.text = string.Empty;
        StartCoroutine(OfferTimer(5.0f));
        tokensOfferTokenPrevValue.text = "TODO: Get value";
        tokensOfferTokenValue.text = TokenWorth.ToString();
    }

    /// <summary>
    /// This runs after SetupTypeNonConsumable, replacing the price text with the translated owned
    /// message and making the label visible again.
    /// </summary>
    private void SetupOwned()
    {
        realMoneyPrice.gameObject.SetActive(true);
        realMoneyPrice.text = TextManager.Translate("msgOwned");
    }

    /// <summary>
    /// Counts down once per second, showing the value after each decrement. With 5.0 it shows 4, 3,
    /// 2 and 1, and when 1 - 1 is no longer above 0 it writes the expired text.
    /// </summary>
    private IEnumerator OfferTimer(float startingTime)
    {
        var remainingTime = startingTime;
        while (remainingTime - 1.0f > 0)
        {
            remainingTime--;
            tokensOfferExpiresIn.text = AppCommon.GetFormattedTimeFromSeconds(remainingTime);
            yield return new WaitForSeconds(1.0f);
        }
        tokensOfferExpiresIn.text = "Offer expired";
    }

    private void SetupTypeNonConsumable()
    {
        m_itemTier = itemType.NonConsumable;
        nonconsumableLayout.SetActive(true);
        nonconsumableDesc.text = Description;
    }

    /// <summary>
    /// Returns 0 when the resource has no virtual worth, so labels show "0" instead of failing.
    /// </summary>
    private int TokenWorth
    {
        get
        {
            var resources = m_resource.VirtualWorth;
            if (resources == null)
            {
                return 0;
            }

            return resources.GetResourceCount("tokens");
        }
    }

    /// <summary>
    /// The translation key is the prefix plus the item id, for example "store_descr_" followed by
    /// the id.
    /// </summary>
    private string Description => TextManager.Translate("store_descr_" + m_itemId);

    public string GetItemId () {
        return m_itemId;
    }

    public Product GetProduct () {
        return m_product;
    }

    public bool IsFree () {
        return m_itemTier == itemType.Free;
    }

    /// <summary>
    /// Toggles the label's parent object, so a null or empty amount hides the whole discount badge,
    /// not just the text.
    /// </summary>
    public void SetDiscount(string amount)
    {
        if (string.IsNullOrEmpty(amount) == false) {
            discountLabel.transform.parent.gameObject.SetActive(true);
            discountLabel.text = amount;
        } else {
            discountLabel.transform.parent.gameObject.SetActive(false);
        }
    }

}
