/*
 * Drives one shop entry's UI. Initialize caches widgets found by fixed child names under the
 * entry, sets the icon sprite and translated title from the resource ID, and wires the button
 * click to an injected action. Label content comes from provider objects assigned through
 * write-only properties. The Refresh methods read whichever providers are set and fall back to
 * empty text or the current text when one is missing. Refresh, RefreshTitleLabel and EnableButton
 * dereference cached widgets, so they need Initialize to have run first; ShopLabelData carries a
 * label's text plus whether it is a token amount.
 */
using ValleRia.Core;
using System;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize and used as the icon sprite name, the title key suffix and the key passed
    /// to the price helpers.
    /// </summary>
    private string m_resourceID;
    /// <summary>
    /// Optional data sources injected through the setters below; each may be null, in which case
    /// the matching Refresh method shows empty text or leaves the widget as it is.
    /// </summary>
    private ICostProvider m_costProvider;
    private IRewardLabelProvider m_rewardLabelProvider;
    private ITitleLabelProvider m_titleLabelProvider;
    private IAvailabilityLabelProvider m_availabilityLabelProvider;
    /// <summary>
    /// Run on click; when null, a click only logs a debug message.
    /// </summary>
    private ValleRia.Actions.IAction m_buttonAction;

    /// <summary>
    /// Widget references resolved by SetupReferences; those for optional children (reward, offer
    /// banner, owned ribbon, availability) stay null when the hierarchy lacks them.
    /// </summary>
    private BoxCollider2D m_collider;
    private UIButton m_button;
    private UILabel m_titleLabel;
    private UILabel m_rewardLabel;
    private UISprite m_rewardToken;
    private UISprite m_icon;
    private UIGrid m_costGrid;
    private UILabel m_costLabel;
    private UISprite m_simpleToken;

    private UISprite m_tierDark;

    private UISprite m_offerBanner;
    private UILabel m_offerLabel;

    // ribbon to say we already own this item
    private UISprite m_ownedRibbon;

    /// Availability sprites
    private UILabel m_availabilityLabel;
    /// <summary>
    /// Set only when an offer_availability_container child exists, so both are checked before use.
    /// </summary>
    private UISprite m_availabilityTier;

    /// <summary>
    /// SetupReferences must come first because SetIcon, SetTitle and SetupHandler all use the
    /// widgets it caches.
    /// </summary>
    public void Initialize(string _resourceID)
    {
        m_resourceID = _resourceID;

        SetupReferences();

        SetIcon(m_resourceID);
        SetTitle(m_resourceID);
        SetupHandler();
    }

    #region PROPERTIES

    public string ResourceID
    {
        get
        {
            return m_resourceID;
        }
    }

    /// <summary>
    /// Assigning a provider does not update its widget; the matching Refresh method has to be
    /// called afterwards.
    /// </summary>
    public ICostProvider CostProvider
    {
        set
        {
            m_costProvider = value;
        }
    }

    public IRewardLabelProvider RewardLabelProvider
    {
        set
        {
            m_rewardLabelProvider = value;
        }
    }

    public ITitleLabelProvider TitleLabelProvider
    {
        set
        {
            m_titleLabelProvider = value;
        }
    }

    public IAvailabilityLabelProvider AvailabilityLabelProvider
    {
        set
        {
            m_availabilityLabelProvider = value;
        }
    }

    public ValleRia.Actions.IAction ButtonAction
    {
        set
        {
            m_buttonAction = value;
        }
    }

    #endregion PROPERTIES

    /// <summary>
    /// store_btn, tier-dark, title_lbl, icon and cost_grid are required: if one is missing,
    /// FindChild returns null and the following GetComponent call throws. The other children are
    /// optional and null-checked.
    /// </summary>
    private void SetupReferences()
    {
        Transform storeButtonTransform = transform.FindChild("store_btn");

        m_button = storeButtonTransform.GetComponent<UIButton>();
        m_collider = storeButtonTransform.GetComponent<BoxCollider2D>();

        m_tierDark = transform.FindChild("tier-dark").GetComponent<UISprite>();

        m_titleLabel = storeButtonTransform.FindChild("title_lbl").GetComponent<UILabel>();

        Transform rewardTransform = storeButtonTransform.FindChild("reward-container");
        if (rewardTransform != null)
        {
            Transform rewardlabelTransform = rewardTransform.FindChild("reward_lbl");
            if (rewardlabelTransform != null)
            {
                m_rewardLabel = rewardlabelTransform.GetComponent<UILabel>();
                // A child under the reward label is taken as its token sprite; without one, the
                // label and its container are moved to local x = 0.
                if (rewardlabelTransform.childCount > 0)
                {
                    m_rewardToken = rewardlabelTransform.transform.FindChild("token").GetComponent<UISprite>();
                }
                else
                {
                    MoveToX(m_rewardLabel, 0.0f);
                    MoveToX(rewardTransform.GetComponent<UIWidget>(), 0.0f);
                }
            }
        }

        m_icon = storeButtonTransform.FindChild("icon").GetComponent<UISprite>();
        // Any child of the icon is treated as the offer banner, and the banner's first child as
        // the offer label.
        if (m_icon.gameObject.transform.childCount > 0)
        {
            m_offerBanner = m_icon.transform.GetChild(0).GetComponent<UISprite>();
            m_offerLabel = m_offerBanner.transform.GetChild(0).GetComponent<UILabel>();
        }

        m_costGrid = storeButtonTransform.FindChild("cost_grid").GetComponent<UIGrid>();
        // cost_grid children are positional: index 0 is the token sprite and index 1 the price
        // label, so reordering them in the hierarchy swaps the lookups.
        m_costLabel = m_costGrid.transform.GetChild(1).GetComponent<UILabel>();
        m_simpleToken = m_costGrid.transform.GetChild(0).GetComponent<UISprite>();

        Transform ownedRibbon = storeButtonTransform.FindChild("owned_ribbon");
        if (ownedRibbon != null)
        {
            m_ownedRibbon = (ownedRibbon.GetComponent<UISprite>());
        }

        Transform availabilityContainer = m_button.transform.Find("offer_availability_container");
        if (availabilityContainer != null)
        {
            m_availabilityLabel = availabilityContainer.GetChild(0).GetComponent<UILabel>();
            m_availabilityTier = availabilityContainer.FindChild("offer_availability_tier").GetComponent<UISprite>();
        }
    }

    private void SetupHandler()
    {
        // The handler is bound by method name, so renaming OnButtonClick breaks the binding even
        // though it still compiles.
        EventDelegate handler = new EventDelegate(this, "OnButtonClick");
        m_button.onClick.Add(handler);
    }

    private void OnButtonClick()
    {
        if (m_buttonAction != null)
        {
            m_buttonAction.Execute();
        }
        else
        {
            ValleRia.Core.SW.Logger.Debug("ShopItem : No available action", null);
        }
    }

    /// <summary>
    /// Toggles only the UIButton component; the cached BoxCollider2D is left as it is.
    /// </summary>
    public void EnableButton(bool _enable)
    {
        m_button.enabled = _enable;
    }

    /// <summary>
    /// Updates title and cost only; reward and availability labels have their own refresh methods.
    /// </summary>
    public void Refresh()
    {
        RefreshTitleLabel();
        RefreshCostLabel();
    }

    public void RefreshRewardLabel()
    {
        if (m_rewardLabelProvider != null)
            SetRewardLabel(m_rewardLabelProvider.RewardLabel);
        else
        {
            // With no provider the reward text is cleared and, because IsTokenLabel is false, the
            // token sprite is hidden.
            ShopLabelData data = new ShopLabelData() { IsTokenLabel = false, Text = string.Empty };
            SetRewardLabel(data);
        }
    }

    public void RefreshAvailabilityLabel()
    {
        // All four conditions must hold, otherwise text and tier alpha stay unchanged, so an empty
        // provider text does not hide a label shown earlier; HideAvailabilityLabel does that.
        if (m_availabilityLabel != null && m_availabilityTier != null && m_availabilityLabelProvider != null && !string.IsNullOrEmpty(m_availabilityLabelProvider.Text))
        {
            m_availabilityLabel.text = m_availabilityLabelProvider.Text;
            m_availabilityTier.alpha = 1.0f;
        }
    }

    public void HideAvailabilityLabel()
    {
        if (m_availabilityLabel != null)
            m_availabilityLabel.text = string.Empty;
        if (m_availabilityTier != null)
            m_availabilityTier.alpha = 0.0f;
    }

    public void RefreshCostLabel()
    {
        string text = string.Empty;

        var data = new ShopLabelData { IsTokenLabel = false, Text = string.Empty };
        if (m_costProvider != null)
        {
            data = m_costProvider.Cost;
        }
        SetCostLabel(data);
    }

    /// <summary>
    /// Without a title provider this keeps the text set by SetTitle and only re-applies
    /// upper-casing; a null Text from a provider throws at the ToUpperInvariant call.
    /// </summary>
    public void RefreshTitleLabel()
    {
        string text = m_titleLabel.text;

        if (m_titleLabelProvider != null)
        {
            text = m_titleLabelProvider.Text;
        }

        m_titleLabel.text = text.ToUpperInvariant();
    }

    private void SetRewardLabel(ShopLabelData _labelData)
    {
        if (m_rewardToken != null)
            m_rewardToken.gameObject.SetActive(_labelData.IsTokenLabel);

        if (m_rewardLabel != null)
            m_rewardLabel.text = _labelData.Text;
    }

    private void SetCostLabel(ShopLabelData _labelData)
    {
        string text = _labelData.Text.ToUpperInvariant();
        
        bool priceSet = false;

        // Token costs go through the unlockable-price helper, others through the in-app-purchase
        // helper with the upper-cased text; each helper's result is stored in priceSet.
        if (_labelData.IsTokenLabel)
        {
            priceSet = ShopUtils.RefreshUnlockablePriceLabel(m_resourceID, m_costLabel, m_costLabel, m_ownedRibbon);
        }
        else
        {
            priceSet = ShopUtils.RefreshIAPPriceLabel(m_resourceID, _labelData.Text.ToUpper(), m_costLabel, m_costLabel, m_ownedRibbon);
        }

        // If the helper left the price unset, the upper-cased provider text is shown instead, e.g.
        // "free" becomes "FREE".
        if (!priceSet && m_costLabel != null)
            m_costLabel.text = _labelData.Text.ToUpper();
    }

    private void SetIcon(string _resourceID)
    {
        // Icons are looked up by resource ID, so each resource needs a sprite of exactly that
        // name.
        m_icon.spriteName = _resourceID;
    }

    private void SetTitle(string _resourceID)
    {
        // The key is "name_" plus the ID, e.g. resource "gem_pack" gives key "name_gem_pack".
        string title = TextManager.Translate(string.Format("name_{0}", _resourceID));
        m_titleLabel.text = title.ToUpperInvariant();
    }

    /// <summary>
    /// Only the local x changes; Vector3 is a struct, so the modified copy must be written back to
    /// localPosition.
    /// </summary>
    private void MoveToX(UIWidget _widget, float _x)
    {
        Vector3 localPos = _widget.transform.localPosition;
        localPos.x = _x;
        _widget.transform.localPosition = localPos;
    }
}

/// <summary>
/// Passed from providers to ShopItem; IsTokenLabel picks token display and the unlockable-price
/// path over the purchase-price path.
/// </summary>
public class ShopLabelData
{
    public bool IsTokenLabel { get; set; }

    public string Text { get; set; }
}
