/*
 * Shows the store's game modes in a scrolling slider and sends an unlock request through the
 * StorePage store client for the tapped item, or for the centred one when buy is pressed. The
 * slider is filled only on the first initialization, and each snap refreshes the title and, for
 * locked items, the price. Becoming active registers the scene manager on this page's dispatcher
 * and announces the page as ready. Becoming inactive unregisters it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoreGamemodesScene : StorePage
{
	private string[] allItems;
	public UILabel title, price;
	//---------------------------------------------------------------//

	protected override void InitializeCustom()
	{
		// The list is read and the slider built once, so later Initialize calls from StoreScene
		// leave the slider as it is.
		if(!initialized)
		{
			initialized = true;
			List<string> gamemodes = ZENLALIA.ZENLALIALumHelper.Instance.GetStoreGamemodes(_order: true);
			allItems = gamemodes.ToArray();
			scrollSlider.SetLastAnchor(0);
			// Item ids double as button names here, so the same array is passed twice.
			scrollSlider.Initialize(allItems, allItems, OnMiniGameTapped, OnMiniGameSnapped);

			gameObject.SetActive(true);
		}
	}

	protected override void EnableCustom()
	{
		gameObject.SetActive(true);
		scrollSlider.CenterNoAnim();
		isTouchEnabled = true;
	}

	protected override void DisableCustom()
	{
		gameObject.SetActive(false);
		isTouchEnabled = false;
	}

	private void OnEnable()
	{
		AddListener(ZENLALIA.Scenes.Scenes.Instance);
		DispatchEvent(new ZENLALIA.Flow.StorePageReady(this.name));
	}

	private void OnDisable()
	{
		RemoveListener(ZENLALIA.Scenes.Scenes.Instance);
	}

	private void OnMiniGameTapped(ScrollItem _item)
	{
		if (isTouchEnabled)
		{
			SoundManager.instance.PlaySoundOnce(SND_SCROLLER_BUTTON_CLICK);
			StoreScrollItem item = (StoreScrollItem)_item;
			UnlockItem(item.GetItemId());
		}
	}

	private void OnMiniGameSnapped(ScrollItem minigame)
	{
		StoreScrollItem item = (StoreScrollItem)minigame;
		title.text = MinigameInfo.GetName(item.GetItemId()).ToUpper();

		// Only locked items write a price; an unlocked item leaves the label as the previous snap
		// set it.
		if(!ZENLALIA.ZENLALIALumHelper.Instance.IsMiniGameUnlocked(item.GetItemId()))
		{
			price.text = ZENLALIA.ZENLALIALumHelper.Instance.GetUnlockCost(item.GetItemId()).ToString();
		}
	}

	public void BuyButtonPressed()
	{
		// The overlay is hidden before the unlock request goes out.
		HideOverlay();
		SoundManager.instance.PlaySoundOnce(SND_BUTTON_CLICK);
		string itemID = ((StoreScrollItem)scrollSlider.GetCurrentAnchor()).GetItemId();
		UnlockItem(itemID);
	}
	
	private void TakePlayerToSinglePlayScreen(GenericPanel.Notification n)
	{
		new ZENLALIA.Flow.ShowLoadingGears().Execute();
		ZENLALIA.Scenes.Scenes.Instance.GoToScene("FreePlayMenuScene", null);
	}

	public override string GetTitleName()
	{
		return "title-gamemodes";
	}
	
	public override void ShowOverlay()
	{
		// The StoreScene is found on the sibling object named "MainScript", whose opaque object
		// holds the overlay panels.
		StoreScene	parentScene =  transform.parent.Find("MainScript").GetComponent<StoreScene>();
		UIPanel[]	panels = parentScene.opaque.GetComponentsInChildren<UIPanel>();
		var			fadeInTime = Vars.i.GetFloat("flow_overlay_fadein_time");

		// Each panel fades to full alpha over the configured time and its child collider is
		// switched on; HideOverlay undoes both at once, with no fade.
		for(int i=0; i<panels.Length; i++)
		{
			Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(1f, fadeInTime), Interpolation.type.QuadOut), panels[i]);
			BoxCollider2D collider = panels[i].GetComponentInChildren<BoxCollider2D>();
			collider.enabled=true;
		}
	}

	public override void HideOverlay()
	{
		StoreScene	parentScene =  transform.parent.Find("MainScript").GetComponent<StoreScene>();
		UIPanel[]	panels = parentScene.opaque.GetComponentsInChildren<UIPanel>();

		for(int i=0; i<panels.Length; i++)
		{
			panels[i].alpha = 0f;
			BoxCollider2D collider = panels[i].GetComponentInChildren<BoxCollider2D>();
			collider.enabled=false;
		}
	}
}
