/*
 * Represents one store entry whose locked state, price and icon come from the unlock helper for
 * its item id; SetParams stores the ids and refreshes that state.
 */
using UnityEngine;

public class StoreScrollItem : ScrollItem
{
    #region Public members
    public UISprite itemIcon;
    public UILabel discountLabel;
    #endregion

    #region Private members

    private bool isInstalled;
    private string itemId;
    private string iconId;
    private int price;
    #endregion

    public override bool IsLocked()
    {
        // Reflects the unlock state read by the last UpdateStatus, not a live query.
        return !isInstalled;
    }

    public string GetItemId()
    {
        return itemId;
    }

    public string GetIconId()
    {
        return iconId;
    }

    public override void SetParams(string itemId, string iconId = "")
    {
        this.itemId = itemId;
        // An empty or null icon id falls back to the item id, so the sprite is then named after
        // the item.
        this.iconId = (string.IsNullOrEmpty(iconId)) ? itemId : iconId;

        UpdateStatus();
    }

    public void SetDiscount(string amount)
    {
        if (!string.IsNullOrEmpty(amount))
        {
            // The label's parent object is shown or hidden, not just the label.
            discountLabel.transform.parent.gameObject.SetActive(true);
            discountLabel.text = amount;
        }
        else
        {
            discountLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    public override void UpdateStatus()
    {
        isInstalled = ZENLALIA.ZENLALIALumHelper.Instance.IsFeatureUnlocked(itemId);
        price = ZENLALIA.ZENLALIALumHelper.Instance.GetUnlockCost(itemId);
        itemIcon.spriteName = iconId;
    }
}
