using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Events;

/// <summary>
/// Screen of the Anagram game: the scrambled letters on a plate and a column of word buttons. A tap
/// on a word goes to the game; the chosen button is then shown right or wrong, and after a wrong
/// answer the plate shows the word the letters spell.
/// </summary>
public class AnagramScene : GameScene
{
	public UILabel lettersLabel;
	public LabelItButton buttonPrefab;
	public GameObject buttonsPanel;
	public AudioClip SND_ID_ANAGRAM_BTN;

	private LabelItButton[] buttons;
	private AnagramLevelParams lp;
	private float animsRollerStepDur;
	private float buttonsSpacing;
	private int shownBtns;

	protected override void InitUICustom()
	{
		animsRollerStepDur = Vars.i.GetFloat("Anagram_anims_roller_step_duration");
		buttonsSpacing = Vars.i.GetFloat("Anagram_buttons_spacing");
		manageTouchDelay = Vars.i.GetFloat("Anagram_touch_delay");

		int maxButtons = Vars.i.GetInt("Anagram_max_buttons");
		buttons = new LabelItButton[maxButtons];
		for (int i = 0; i < maxButtons; i++)
		{
			LabelItButton button = NGUITools.AddChild(buttonsPanel, buttonPrefab.gameObject).GetComponent<LabelItButton>();
			// One column, centred on the panel.
			button.transform.localPosition = new Vector3(0f, ((maxButtons - 1) / 2f - i) * buttonsSpacing, 0f);
			button.SetValues(Vars.i.GetInt("Anagram_btn_label_travel"), animsRollerStepDur, OnTouchOff);
			button.Disable();
			buttons[i] = button;
		}
	}

	public override bool UpdateUI(LevelParams parameters)
	{
		lp = (AnagramLevelParams)parameters;
		shownBtns = Mathf.Min(lp.choices.Count, buttons.Length);
		lettersLabel.text = lp.letters;

		SetNecessaryAnimsOverFalse();
		for (int i = 0; i < buttons.Length; i++)
		{
			if (i < shownBtns)
			{
				buttons[i].SetNewWord(lp.choices[i]);
				buttons[i].Restart();
				buttons[i].DisableTouch();
			}
			else
			{
				buttons[i].Disable();
			}
		}
		if (firstLevelplayed)
		{
			SchedulePausableSound(SND_ID_ANAGRAM_BTN, false);
		}
		CallFunc(EnableButtonControls, animsRollerStepDur);
		ScheduleNecessaryAnimsOverTrue(animsRollerStepDur);
		EnableControlsAfterAnims();
		return true;
	}

	private void EnableButtonControls()
	{
		for (int i = 0; i < shownBtns; i++)
		{
			buttons[i].EnableTouch();
		}
	}

	private void DisableButtonControls()
	{
		for (int i = 0; i < shownBtns; i++)
		{
			buttons[i].UnPress();
			buttons[i].DisableTouch();
		}
	}

	public void OnTouchOff(GameObject obj)
	{
		if (isTouchEnabled && InteractionsAllowed)
		{
			for (int i = 0; i < shownBtns; i++)
			{
				if (buttons[i].gameObject == obj)
				{
					DisableButtonControls();
					DispatchEvent(new SingleTouch(i));
					break;
				}
			}
		}
	}

	/// <summary>
	/// The game has judged the tap on button _index.
	/// </summary>
	public void ButtonPressedAtIndex(int _index)
	{
		DisableButtonControls();
		if (_index >= 0 && _index < shownBtns)
		{
			Anims.Perform(buttons[_index].gameObject,
				new Anims.ScaleTo(animsRollerStepDur / 2f, 1.1f),
				new Anims.ScaleTo(animsRollerStepDur / 2f, 1f));
		}
	}

	protected override void ManageDelayedCorrectTouch(Dictionary<string, object> data)
	{
		lettersLabel.text = lp.choices[lp.correctIndex];
	}

	protected override void ManageDelayedWrongTouch(Dictionary<string, object> data)
	{
		// The player gets to see the word the letters spelt.
		lettersLabel.text = lp.choices[lp.correctIndex];
	}

	protected override void DoSimulateCorrectAnswer()
	{
		DispatchEvent(new SingleTouch(lp.correctIndex));
	}

	protected override void DoSimulateWrongAnswer()
	{
		DispatchEvent(new SingleTouch(lp.correctIndex == 0 ? 1 : 0));
	}

	public override bool AnswerIsGradual
	{
		get { return false; }
	}
}
