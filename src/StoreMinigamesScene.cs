/*
 * Lists the store's minigames in a scrolling slider whose buttons use large art names, and sends
 * an unlock request through the store client for the tapped game or the centred one. The slider is
 * built only on the first initialization, and enabling recentres it without animation. Each snap
 * rewrites the title, an italic skills subtitle and, for locked games, the price.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoreMinigamesScene : StorePage
{
	private string[] allGames;
	public ScrollingSlider scrollSlider;
	public UILabel title,subtitle,price;
	private string currentlyBuying;

	protected override void InitializeCustom()
	{
		if(!initialized)
		{
			initialized = true;
			List<string> allMinigamesDontShowLockeds = ZENLALIA.ZENLALIALumHelper.Instance.GetStoreMiniGames(_order: true);
			allGames = allMinigamesDontShowLockeds.ToArray();
			allMinigamesDontShowLockeds.Clear();

			for(int i = 0; i < allGames.Length; i++){
				allMinigamesDontShowLockeds.Add(allGames[i]);
			}

			allGames = allMinigamesDontShowLockeds.ToArray();

			string[] buttonNames = new string[allGames.Length];
			for(int i = 0; i < allGames.Length; i++)
			{
				// Button names get the "Elaborate-Large/" prefix, so an id "x" is shown with the
				// button "Elaborate-Large/x".
				buttonNames[i] = "Elaborate-Large/" + allGames[i];
			}
			scrollSlider.SetLastAnchor(0);
			scrollSlider.Initialize(allGames, buttonNames, this.OnMiniGameTapped, this.OnMiniGameSnapped);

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

	private void OnMiniGameTapped(ScrollItem minigame)
	{
		// Taps are ignored while touch is off, which is also the case while loading gears are
		// shown.
		if(!isTouchEnabled) return;
		SoundManager.instance.PlaySoundOnce(SND_SCROLLER_BUTTON_CLICK);
		StoreScrollItem _minigame = (StoreScrollItem)minigame;
		BuyMinigameRequested(_minigame.GetItemId());
	}

	private void BuyMinigameRequested(string _gameId)
	{
		currentlyBuying = _gameId;
		UnlockItem(_gameId);
	}

	private void OnMiniGameSnapped(ScrollItem minigame)
	{
		StoreScrollItem _minigame = (StoreScrollItem)minigame;
		title.text    = MinigameInfo.GetName(_minigame.GetItemId()).ToUpper ();
		// The [i] and [/i] tags make the label draw the skills text in italics.
		subtitle.text = "[i]"+MinigameInfo.GetSkillsPretty(_minigame.GetItemId()) +"[/i]";

		if(!ZENLALIA.ZENLALIALumHelper.Instance.IsMiniGameUnlocked(_minigame.GetItemId()))
		{
			price.text = ZENLALIA.ZENLALIALumHelper.Instance.GetUnlockCost(_minigame.GetItemId()).ToString();
		}
	}

	public void BuyButtonPressed()
	{
		SoundManager.instance.PlaySoundOnce(SND_BUTTON_CLICK);
		string itemID = ((StoreScrollItem)scrollSlider.GetCurrentAnchor()).GetItemId();
		BuyMinigameRequested(itemID);
	}

	public override string GetTitleName()
	{
		return "title-minigames";
	}
}
