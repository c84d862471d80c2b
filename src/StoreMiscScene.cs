/*
 * Lists miscellaneous store items in a scrolling slider and sends an unlock request through the
 * store client for a tapped item, or for the centred one when buy is pressed. The item list is
 * read and the slider built once, and each snap sets the title and, for locked items, the price.
 * When reloadItemsOnExit is set, deactivating the page starts an asynchronous item reload.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoreMiscScene : StorePage
{
	private string[] allItems;
	public ScrollingSlider scrollSlider;
	public UILabel title,price;
	bool reloadItemsOnExit;
	//---------------------------------------------------------------//

	protected override void InitializeCustom()
	{
		if(!initialized)
		{
			initialized = true;
			List<string> miscItems = ZENLALIA.ZENLALIALumHelper.Instance.GetStoreMiscelaneous(_order: true);
			allItems = miscItems.ToArray();

			scrollSlider.SetLastAnchor(0);
			scrollSlider.Initialize(allItems, allItems, OnMiniGameTapped, OnItemSnapped);
			gameObject.SetActive(true);
		}
	}

	protected override void EnableCustom()
	{
		isTouchEnabled = true;
		gameObject.SetActive(true);
		scrollSlider.CenterNoAnim();
	}

	protected override void DisableCustom()
	{
		isTouchEnabled = false;
		gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		if(reloadItemsOnExit)
		{
			// The coroutine is started on GraphicLayer.ins rather than on this page, because a
			// coroutine cannot keep running on an object that is being deactivated.
			GraphicLayer.ins.StartCoroutine(ItemManager.instance.ReloadItemsAsync(null));
		}
	}

	private void OnMiniGameTapped(ScrollItem item)
	{
		SoundManager.instance.PlaySoundOnce(SND_SCROLLER_BUTTON_CLICK);
		StoreScrollItem miscItem = (StoreScrollItem)item;
		UnlockItem(miscItem.GetItemId());
	}

	private void OnItemSnapped(ScrollItem minigame)
	{
		StoreScrollItem miscItem = (StoreScrollItem) minigame;
		title.text = MinigameInfo.GetName(miscItem.GetItemId()).ToUpper();

		if(!ZENLALIA.ZENLALIALumHelper.Instance.IsMiniGameUnlocked(miscItem.GetItemId()))
		{
			price.text = ZENLALIA.ZENLALIALumHelper.Instance.GetUnlockCost(miscItem.GetItemId()).ToString();
		}
	}

	public void BuyButtonPressed()
	{
		SoundManager.instance.PlaySoundOnce(SND_BUTTON_CLICK);
		UnlockItem(((StoreScrollItem)scrollSlider.GetCurrentAnchor()).GetItemId());
	}
	
	public override string GetTitleName()
	{
		return "title-upgrades";
	}
}
