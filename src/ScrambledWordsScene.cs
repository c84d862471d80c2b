/*
 * Runs one scrambled-words round: it reads layout and timing values, creates a button for each
 * configured window, shows the scrambled word on a plate with a three-frame flip, and draws the
 * correct and wrong items into the windows that the level parameters name. A release on a window,
 * or a simulated answer, turns touch off, dispatches CorrectAnswer or WrongAnswer and sets
 * needsUpdate. The next UpdateUI then closes that round's windows and refreshes with the new
 * parameters after a delay. Without needsUpdate, UpdateUI refreshes at once and plays no flip
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using ZENLALIA.Model.Events;
using UnityEngine;
using ZENLALIA;

public class ScrambledWordsScene : GameScene
{
	private static readonly string SND_SCRAMBLEDWORDS_BUTTON_CLICK = "SND_SCRAMBLEDWORDS_BUTTON_CLICK";

	private static readonly string SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP = "SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP";

	public ScrambledWordsButton buttonPrefab;

	private ScrambledWordsButton[] windows;

	public UIPanel windowsParent;

	public AudioClip SND_ID_SPEEDMATCH_NEW_OBJECT;

	public AudioClip SND_ID_FAST_TAP_STREAK;

	private Size2D winSize;

	private Rect targetFrameRect;

	/// <summary>
	/// Its length sets the size of every per-window array. Only the first totalWindows entries get
	/// a button, so the configured window count must not exceed this length.
	/// </summary>
	public Vector2[] buttonPositions = new Vector2[6];

	public List<Item> correctItems;

	public List<Item> allItems;

	private string targetItemText;

	private float[] secondsToOpenWindow;

	private float[] secondsToCloseWindow;

	private int[] itemUsedInWindow;

	private bool[] foundItems;

	private int totalWindows;

	private ScrambledWordsLevelParams lp;

	private float fadeInValue;

	private float answerFadeDuration;

	private int showSilhouettesChance;

	/// <summary>
	/// Stays -1 until a window is chosen by touch or by a simulated answer.
	/// </summary>
	private int selectedIndex = -1;

	private float itemHitDur;

	private float itemReCenterDur;

	private float rotateItems;

	private float itemLabelAnimationFrameDuration;

	public UISprite itemBG;

	public UILabel itemLabel;

	public UISprite itemGlass;

	private float itemLabelYScale;

	public bool needsUpdate;

	private ScrambledWordsButton currentWindow;

	public override bool UpdateUI(LevelParams parameters)
	{
		// Set by DisplayCorrectTouchAt and DisplayWrongTouchAt. The new parameters appear only
		// after CloseAll runs 0.1 s later and then waits a further 0.2 s, so the closing windows
		// are visible first.
		if (needsUpdate)
		{
			needsUpdate = false;
			CallFunc(delegate
			{
				CloseAll(parameters);
			}, 0.1f);
		}
		else
		{
			Refresh(parameters, false);
		}
		return true;
	}

	public void AnimateAnswer(int index, bool correct, bool withSound)
	{
		windows[index].AnimateOnUntouch(0.1f, correct);
		if (withSound)
		{
			SoundCorrect();
		}
		// Uses the same 0.1 s delay as the untouch animation above, so listeners hear about the
		// answer when the animation ends.
		CallFunc(delegate
		{
			DispatchEvent(new AnswerAnimated(index, correct));
		}, 0.1f);
	}

	protected override void InitUICustom()
	{
		winSize = Vars.i.GetSize("ScrambledWords_windows_win_size");
		targetFrameRect = Vars.i.GetRect("ScrambledWords_target_frame_rect");
		totalWindows = Vars.i.GetInt("ScrambledWords_windows_number");
		itemHitDur = Vars.i.GetFloat("ScrambledWords_anims_item_hit_seconds");
		itemReCenterDur = Vars.i.GetFloat("ScrambledWords_anims_item_recenter_seconds");
		fadeInValue = Vars.i.GetFloat("ScrambledWords_answer_fade_in_value");
		answerFadeDuration = Vars.i.GetFloat("ScrambledWords_answer_fade_duration");
		itemLabelAnimationFrameDuration = Vars.i.GetFloat("ScrambledWords_item_label_frame_duration");
		itemLabelYScale = Vars.i.GetFloat("ScrambledWords_item_label_y_animation_scale");
		windows = new ScrambledWordsButton[buttonPositions.Length];
		secondsToOpenWindow = new float[windows.Length];
		secondsToCloseWindow = new float[windows.Length];
		itemUsedInWindow = new int[windows.Length];
		// Slots from totalWindows up to the array length stay null, which is why CanPressAgain and
		// ClearCurrentTextures check for null.
		for (int i = 0; i < totalWindows; i++)
		{
			windows[i] = NGUITools.AddChild(windowsParent.gameObject, buttonPrefab.gameObject).GetComponent<ScrambledWordsButton>();
			windows[i].transform.localPosition = buttonPositions[i];
			windows[i].SetValues(this, winSize, OnTouchOff, CanPressAgain, fadeInValue, answerFadeDuration);
		}
	}

	private void CloseAll(LevelParams parameters, bool sound = true)
	{
		// lp still holds the previous round's parameters here, because Refresh replaces it only
		// after the delay below. Only windows used in that round are closed.
		for (int i = 0; i < lp.rightIndex.Count; i++)
		{
			windows[lp.rightIndex[i]].Close();
		}
		for (int j = 0; j < lp.wrongIndices.Count; j++)
		{
			windows[lp.wrongIndices[j]].Close();
		}
		CallFunc(delegate
		{
			Refresh(parameters, sound);
		}, 0.2f);
	}

	private void Refresh(LevelParams parameters, bool sound = true)
	{
		// The cast requires the game to pass ScrambledWordsLevelParams.
		lp = (ScrambledWordsLevelParams)parameters;
		ClearCurrentTextures();
		string answerText = GetAnswerText();
		UpdateWordText(answerText);
		if (sound)
		{
			SoundManager.instance.PlaySoundOnce(SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP);
		}
		UpdateAnswerItems(lp);
		EnableControlsAfterAnims();
		isTouchEnabled = true;
	}

	/// <summary>
	/// The list needs at least one entry. For example, ["cat"] gives "CAT", while ["cat","dog"]
	/// gives "CAT,\nDOG " with each later word on its own line.
	/// </summary>
	private string GetAnswerText()
	{
		if (lp.scrambledWord.Count == 1)
		{
			return lp.scrambledWord[0].ToUpperInvariant();
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(lp.scrambledWord[0]);
		for (int i = 1; i < lp.scrambledWord.Count; i++)
		{
			stringBuilder.Append(string.Format(",\n{0} ", lp.scrambledWord[i]));
		}
		return stringBuilder.ToString().ToUpperInvariant();
	}

	protected override void ResetUI()
	{
		if (restarted)
		{
			for (int i = 0; i < totalWindows; i++)
			{
				if (!windows[i].isClosed)
				{
					windows[i].CloseNow();
				}
			}
		}
	}

	public void UpdateWordText(string text)
	{
		StartCoroutine(ItemLabelAnimation(text));
		// Four frame durations cover the three waits in ItemLabelAnimation and leave one more
		// frame.
		ScheduleNecessaryAnimsOverTrue(4f * itemLabelAnimationFrameDuration);
	}

	private IEnumerator ItemLabelAnimation(string text)
	{
		itemBG.spriteName = "spinning-plate-fr_1";
		itemGlass.spriteName = "spinning-plate-glass-fr_1";
		Vector3 textScale = itemLabel.transform.localScale;
		textScale.y = itemLabelYScale;
		itemLabel.transform.localScale = textScale;
		yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
		itemBG.spriteName = "spinning-plate-fr_2";
		itemLabel.text = string.Empty;
		itemGlass.alpha = 0f;
		yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
		itemBG.spriteName = "spinning-plate-fr_3";
		itemLabel.text = text;
		itemGlass.spriteName = "spinning-plate-glass-fr_3";
		itemGlass.alpha = 0.9f;
		yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
		itemBG.spriteName = "spinning-plate-fr_0";
		itemGlass.spriteName = "spinning-plate-glass-fr_0";
		itemLabel.transform.localScale = Vector3.one;
	}

	public void UpdateAnswerItems(ScrambledWordsLevelParams lp)
	{
		// correctItem and rightIndex are matched by position, as are wrongItems and wrongIndices,
		// so each index list must be at least as long as its item list.
		for (int i = 0; i < lp.correctItem.Count; i++)
		{
			Item item = lp.correctItem[i];
			GetItemTexture(item);
			DrawItem(item, lp.rightIndex[i]);
		}
		for (int j = 0; j < lp.wrongItems.Count; j++)
		{
			Item item2 = lp.wrongItems[j];
			int index = lp.wrongIndices[j];
			GetItemTexture(item2);
			DrawItem(item2, index);
		}
	}

	private void DrawItem(Item it, int winIndex)
	{
		bool randomRot = true;
		// num/100 falls in 0 to 0.99. With rotateItems at 0.3, for example, the 30 values from 0
		// to 29 turn off random rotation.
		int num = Random.Range(0, 100);
		if (num / 100f < rotateItems)
		{
			randomRot = false;
		}
		windows[winIndex].ShowNewItem(GetItemTexture(it), it, targetFrameRect, itemBG.transform.localScale.x, lp.useSilhouettes, randomRot, itemBG.transform.eulerAngles.z, secondsToCloseWindow[winIndex], showSilhouettesChance);
	}

	public void DisplayWrongTouchAt(int index)
	{
		SetNecessaryAnimsOverFalse();
		ScrambledWordsButton scrambledWordsButton = windows[index];
		Debug.Log("WRONG - " + scrambledWordsButton.name);
		DispatchEvent(new WrongAnswer(index));
		// Makes the next UpdateUI close the windows before it refreshes.
		needsUpdate = true;
		currentWindow = scrambledWordsButton;
		SetNecessaryAnimsOverTrue();
	}

	public void DisplayCorrectTouchAt(int index)
	{
		SetNecessaryAnimsOverFalse();
		ScrambledWordsButton scrambledWordsButton = windows[index];
		Debug.Log("RIGHT - " + scrambledWordsButton.name);
		DispatchEvent(new CorrectAnswer(index));
		needsUpdate = true;
		currentWindow = scrambledWordsButton;
		SetNecessaryAnimsOverTrue();
	}

	public void SimulateAnswer(bool right)
	{
		if (!InteractionsAllowed)
		{
			return;
		}
		DisableTouch();
		if (!right)
		{
			// A simulated wrong answer picks the first wrong window.
			if (lp.wrongIndices != null && lp.wrongIndices.Count > 0)
			{
				selectedIndex = lp.wrongIndices[0];
			}
			DisplayWrongTouchAt(selectedIndex);
		}
		else
		{
			StartCoroutine(DisplayCorrect(lp.rightIndex));
		}
	}

	private IEnumerator DisplayCorrect(IList<int> rightIndices)
	{
		// Reports every correct window one after another, 0.1 s apart, in rightIndex order.
		for (int i = 0; i < lp.rightIndex.Count; i++)
		{
			selectedIndex = lp.rightIndex[i];
			DisplayCorrectTouchAt(selectedIndex);
			yield return new WaitForSeconds(0.1f);
		}
	}

	private Texture2D GetItemTexture(Item it)
	{
		Texture2D sprite = it.GetSprite();
		return sprite;
	}

	/// <summary>
	/// Given to every button in SetValues. It returns false while any open window is held down;
	/// null and closed windows do not block.
	/// </summary>
	private bool CanPressAgain()
	{
		bool result = true;
		for (int i = 0; i < windows.Length; i++)
		{
			if (windows[i] != null && !windows[i].isClosed && windows[i].CurrentlyPressed)
			{
				return false;
			}
		}
		return result;
	}

	/// <summary>
	/// Called by a button when the touch on it is released. A reference search finds the button's
	/// index, and whether that index is in rightIndex decides the answer. The method returns early
	/// while touch or interaction is disabled, so a second release is ignored.
	/// </summary>
	private void OnTouchOff(ScrambledWordsButton button)
	{
		if (!isTouchEnabled || !InteractionsAllowed)
		{
			return;
		}
		DisableTouch();
		SoundManager.instance.PlaySoundOnce(SND_SCRAMBLEDWORDS_BUTTON_CLICK);
		for (int i = 0; i < windows.Length; i++)
		{
			if (button == windows[i])
			{
				selectedIndex = i;
				if (lp.rightIndex.Contains(i))
				{
					DisplayCorrectTouchAt(i);
				}
				else
				{
					DisplayWrongTouchAt(i);
				}
				break;
			}
		}
	}

	protected override void DoSimulateCorrectAnswer()
	{
		SimulateAnswer(true);
	}

	protected override void DoSimulateWrongAnswer()
	{
		SimulateAnswer(false);
	}

	public override bool AnswerIsGradual
	{
		get
		{
			return false;
		}
	}

	private void ClearCurrentTextures()
	{
		ScrambledWordsButton[] array = windows;
		foreach (ScrambledWordsButton scrambledWordsButton in array)
		{
			if (scrambledWordsButton != null)
			{
				scrambledWordsButton.ClearTexture();
			}
		}
		// Runs after each button has dropped its texture, so the item textures from the last round
		// can be unloaded.
		Resources.UnloadUnusedAssets();
	}

	private void OnDestroy()
	{
		// Releases the item textures when the scene object is destroyed.
		ClearCurrentTextures();
	}
}
