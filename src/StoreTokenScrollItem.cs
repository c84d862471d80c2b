/*
 * Holds a vertical stack of TokenStoreItem children, one per item id. AddItem creates and
 * positions a new child for an unseen id, or refreshes the existing child with the new product.
 */
using ZENLALIA;
using ValleRia.AppStores;
using ValleRia.Core;
using ValleRia.ExpiringAccess;
using System.Collections.Generic;
using UnityEngine;

public class StoreTokenScrollItem : ScrollItem
{
    public TokenStoreItem itemPrefab;
    public float itemHeight;

    private List<TokenStoreItem> items = new List<TokenStoreItem>(3);

    public TokenStoreItem AddItem(Product prod, string itemId, int vPos)
    {
        TokenStoreItem item = GetItem(itemId);
        if (item == null)
        {
            TokenStoreItem newItem = NGUITools.AddChild(gameObject, itemPrefab.gameObject).GetComponent<TokenStoreItem>();
            newItem.Initialize(prod, itemId);
            items.Add(newItem);

            // Positions are one-based: vPos 1 sits at y 0, and with an itemSize of 120, vPos 3
            // sits at y 240.
            vPos--;

            float itemHorizontalSpace = ResolutionHelper.screenHeight - ResolutionHelper.playableHeight - 34f;
            // The spacing is interpolated against the current screen height between the playable
            // and full heights, then clamped to between itemHeight and itemHeight plus the free
            // space.
            float itemSize = Interpolation.Interpolate(0f, itemHorizontalSpace, ResolutionHelper.playableHeight, ResolutionHelper.screenHeight + 32f, ResolutionHelper.currentScreenHeight, Interpolation.type.Linear) + itemHeight;
            itemSize = Mathf.Clamp(itemSize, itemHeight, itemHeight + itemHorizontalSpace);

            newItem.transform.localPosition = Vector3.up * (itemSize * vPos);
            item = newItem;
        }
        else
        {
            item.UpdateStatus(prod);
        }

        return item;
    }

    public override void UpdateStatus()
    {
        foreach (TokenStoreItem i in items)
        {
            i.UpdateStatus(null);
        }
    }

    public List<TokenStoreItem> GetItems()
    {
        // The live list is returned, so changes made by callers affect this item's contents.
        return items;
    }

    private TokenStoreItem GetItem(string id)
    {
        foreach (TokenStoreItem i in items)
        {
            if (i.GetItemId() == id)
            {
                return i;
            }

        }
        return null;
    }

}
