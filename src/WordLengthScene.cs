/*
 * Runs a scene where a word is shown on a paper and the player answers by tapping a ten-key digit
 * pad. Initialize reads timings, fonts and colours from Vars and records home positions, and
 * InitUICustom then builds the keypad once from prefabs. UpdateUI slides each new word in, keeps
 * the old one in prevText, and schedules ResetKeypad for when the marks have faded. A touched key
 * dispatches a SingleTouch with its digit, and OnKeycodesUpdated stamps right or wrong marks from
 * per-digit codes.
 */
using UnityEngine;
using System;
using ZENLALIA;


public class WordLengthScene : GameScene 
{
	GameObject[] keys;
	UISprite[] keyDigits;
	UISprite[] keys_d;
	UISprite[] marks;
	public GameObject keyPrefab;
	public GameObject keySpritePrefab;

	public UISprite paper;
	public UISprite prevPaper;
	public UILabel text;
	public UILabel prevText;

	public CircleCollider2D colliderPrefab;

	/// <summary>
	/// Index i holds the key for digit (i + 1) % 10, so index 0 is key 1 and index 9 is key 0.
	/// Every keypad array shares this indexing.
	/// </summary>
	public Vector2[] keyPositions = new Vector2[10];

	float touchThreshold;

	float pressedButtonScaleDownTo;
	int travel;
	Vector3 paperPos;
	Vector3 textPos;
	int rollCount;


	string theWord;

	Font fontRegular;
	int fontSizeRegular;
	Font fontInsane;
	int fontSizeInsane;

	public AudioClip SND_ID_WORD_LENGTH_LARGE_ROLLER;
	public AudioClip SND_ID_WORD_LENGTH_BTN_TAP;

	public override void Initialize()
	{
		base.Initialize();
		animsIntervalsLostFadeOut   = Vars.i.GetFloat("WordLength_anims_intervals_lose_fade_out");

		touchThreshold      = Vars.i.GetFloat("WordLength_touch_threshold");
		animsIntervalsWinFadeOut 	= Vars.i.GetFloat("WordLength_anims_intervals_win_fade_out");
		pressedButtonScaleDownTo 	= Vars.i.GetFloat("WordLength_pressed_button_scale_down_ratio");

		rollCount 			= 0;

		// travel is one paper width. The previous paper and text are parked one width to the left
		// of the origin. UpdateUI starts new ones at their home position minus a left vector,
		// which is one width to the right.
		travel 				= paper.width;
		paperPos 			= paper.transform.localPosition;
		textPos 			= text.transform.localPosition;


		prevText.transform.localPosition = Vector3.left * travel;
		prevPaper.transform.localPosition = Vector3.left * travel;

		// Tries a font keyed by the word-games language first and falls back to the generic key
		// when that returns null. The regular font below follows the same pattern.
		var insaneFont = Vars.i.GetFont("WordLength_word_insane_font_" + WordManager.instance.GetWordGamesLanguage());
		if (insaneFont == null) 
		{
			insaneFont = Vars.i.GetFont("WordLength_word_insane_font");
		}
		
		fontInsane = insaneFont.ttf;
		fontSizeInsane = insaneFont.size;
		
		var font = Vars.i.GetFont("WordLength_word_font_" + WordManager.instance.GetWordGamesLanguage());   
		if (font == null) 
		{
			font = Vars.i.GetFont("WordLength_word_font");
		}
		
		fontRegular = font.ttf;
		fontSizeRegular = font.size;

		text.text = string.Empty;
		text.color = Vars.i.GetColor("WordLength_word_color");
		prevText.color = text.color;
	}

	protected override void InitUICustom()
	{
		BuildKeypad();
	}

	/// <summary>
	/// For each position, builds a key holder, a sprite copy, a hidden mark, a pressed overlay and
	/// a sibling collider. The digit sits at the key's depth + 3, above the overlay (+2) and the
	/// mark (+1). The prefabs are destroyed at the end, so this can run only once.
	/// </summary>
	void BuildKeypad()
	{
		keys            = new GameObject[keyPositions.Length];
		keys_d          = new UISprite[keyPositions.Length];
		keyDigits       = new UISprite[keyPositions.Length];
		marks 			= new UISprite[keyPositions.Length];

		for (int i = 0; i < keyPositions.Length; i++) 
		{
			// Index 0 gives "1" and index 9 gives "0". The string names the objects and is also
			// the digit's sprite name.
			string keyString = GetKeyNumberFromIndex(i) + string.Empty;

			keys[i] = NGUITools.AddChild(keyPrefab.transform.parent.gameObject, keyPrefab);
			keys[i].transform.localPosition = keyPositions[i];
			keys[i].gameObject.name = keyString;

			var key = NGUITools.AddChild(keys[i].gameObject, keySpritePrefab).GetComponent<UISprite>();
			key.transform.localPosition = Vector3.zero;
			key.gameObject.name = keyString;

			keyDigits[i] = key.transform.GetChild(0).GetComponent<UISprite>();
			keyDigits[i].transform.parent = keys[i].transform;
			keyDigits[i].spriteName = keyString + string.Empty;
			keyDigits[i].depth = key.depth + 3;

			var collider = NGUITools.AddChild(keyPrefab.transform.parent.gameObject, colliderPrefab.gameObject).GetComponent<CircleCollider2D>();
			collider.transform.localPosition = keyPositions[i];
			// The touch area is the prefab radius times touchThreshold. The collider is a sibling
			// of the key, not its child, so scaling the key does not shrink it.
			collider.radius *= touchThreshold;
			collider.gameObject.name = "Collider" + keyString;

			var eventTrigger = collider.gameObject.AddComponent<UIEventTrigger>();
			// Handlers are bound by method name, so renaming OnKeyTouched, OnKeyHoverIn or
			// OnKeyHoverOut breaks them. Each handler receives the key holder, which GetKeyIndex
			// looks up.
			var del = new EventDelegate(this, "OnKeyTouched");
			del.parameters[0] = new EventDelegate.Parameter(keys[i].gameObject);
			eventTrigger.onTouchOff.Add(del);

			del = new EventDelegate(this, "OnKeyHoverIn");
			del.parameters[0] = new EventDelegate.Parameter(keys[i].gameObject);
			eventTrigger.onHoverOver.Add(del);

			del = new EventDelegate(this, "OnKeyHoverOut");
			del.parameters[0] = new EventDelegate.Parameter(keys[i].gameObject);
			eventTrigger.onHoverOut.Add(del);

			marks[i] = NGUITools.AddChild(keys[i].transform.gameObject, keySpritePrefab).GetComponent <UISprite>(); 
			marks[i].depth ++;
			marks[i].spriteName = string.Empty;
			marks[i].transform.localPosition = Vector3.zero;
			// Removes the digit child copied from the sprite prefab so the mark shows only its own
			// sprite. The pressed overlay gets the same treatment below.
			GameObject.Destroy(marks[i].transform.GetChild(0).gameObject);
			marks[i].gameObject.SetActive(false);
			marks[i].gameObject.name = "mark" + keyString;

			keys_d[i] = NGUITools.AddChild(keys[i].transform.gameObject, keySpritePrefab).GetComponent <UISprite>(); 
			keys_d[i].spriteName = "key_pressed";
			keys_d[i].depth += 2;
			keys_d[i].transform.localPosition = Vector3.zero;
			GameObject.Destroy(keys_d[i].transform.GetChild(0).gameObject);
			keys_d[i].gameObject.name = "press" + keyString;

		}

		GameObject.Destroy(colliderPrefab.gameObject);
		GameObject.Destroy(keyPrefab.gameObject);
		GameObject.Destroy(keySpritePrefab.gameObject);
	}


	public override bool UpdateUI(LevelParams parameters)
	{
		// The cast throws if the scene is given any other LevelParams type.
		var _params = (WordLengthLevelParams)parameters;

		this.theWord    = _params.word;

		prevText.text   = text.text;

		text.text       = this.theWord;
		text.transform.localPosition = textPos - Vector3.left * travel;
		// The outgoing word copies the current font before it is replaced, so it keeps its regular
		// or insane style while it leaves.
		prevText.trueTypeFont = text.trueTypeFont;
		prevText.fontSize = text.fontSize;
		
		if(_params.InsaneRound)
		{
			text.trueTypeFont = fontInsane;
			text.fontSize = fontSizeInsane;
		}
		else
		{
			text.trueTypeFont = fontRegular;
			text.fontSize = fontSizeRegular;
		}

		paper.transform.localPosition = paperPos - Vector3.left * travel;

		float changeTimeLength = Vars.i.GetFloat("WordLength_anims_intervals_change_word_anim");
		float fadeLitTime = Vars.i.GetFloat("WordLength_anims_intervals_lit_button_fade_out");
		float keepLitTime = Vars.i.GetFloat("WordLength_anims_intervals_button_stay_lit");

		SetNecessaryAnimsOverFalse();

		Anims.Cancel(text);
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(changeTimeLength, textPos), Interpolation.type.SineOut), text);        
		Anims.Cancel(paper);
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(changeTimeLength, paperPos), Interpolation.type.SineOut), paper);      
		prevPaper.flip = paper.flip;
		// Toggles the paper's horizontal flip on every level. The previous paper takes the old
		// flip value.
		paper.flip = (paper.flip==UIBasicSprite.Flip.Nothing) ?UIBasicSprite.Flip.Horizontally: UIBasicSprite.Flip.Nothing;

		// The reset is timed to the mark fade below: marks wait keepLitTime, fade over
		// fadeLitTime, then go inactive.
		CallFunc(ResetKeypad, keepLitTime + fadeLitTime);
		// hide all stamps
		for(int i = 0 ; i < keys.Length; i++)
		{
			if (marks[i].gameObject.activeSelf)
			{
				Anims.Cancel(marks[i]);
				Anims.Perform(new Anims.Action[] {
				   new Anims.Delay(keepLitTime),
				   new Anims.ActionEase(new Anims.FadeTo(fadeLitTime, 0), Interpolation.type.ExpoIn),
				   new Anims.SetActive(marks[i].gameObject, false)         
				}, marks[i]);
			
			}
		}

		// Before the first level has been played, the keypad resets at once and both slides finish
		// immediately, so the first word appears in place.
		if (!firstLevelplayed)
		{
			ResetKeypad();
			prevText.text = string.Empty;
			Anims.CancelAndFinish(text);
			Anims.CancelAndFinish(paper);
		}

		ScheduleNecessaryAnimsOverTrue(changeTimeLength);
		return true;
	}

	/// <summary>
	/// Indices 0 to 8 give digits 1 to 9, and index 9 gives 0. GetKeyIndexFromNumber reverses this,
	/// mapping digit 0 to index 9 and digit 5 to index 4.
	/// </summary>
	int GetKeyNumberFromIndex(int index)
	{
		return (index + 1) % 10;
	}

	int GetKeyIndexFromNumber(int keyNumber)
	{
		return keyNumber == 0 ? keys.Length - 1 : keyNumber - 1;
	}

	public void OnKeyTouched(GameObject key)
	{
		if (InteractionsAllowed && isTouchEnabled)
		{
			int keyIndex = GetKeyIndex(key);

			SoundManager.instance.PlaySoundOnce(SND_ID_WORD_LENGTH_BTN_TAP);

			// A key still at full scale was touched without a hover first. It is pressed down
			// here, and OnKeyHoverOut starts its return to normal size.
			if (key.transform.localScale.x == 1f)
			{
				key.transform.localScale = Vector3.one * pressedButtonScaleDownTo;
				OnKeyHoverOut(key);
			}
			
			DispatchEvent(new ZENLALIA.Events.SingleTouch(GetKeyNumberFromIndex(keyIndex)));
		}
	}

	public void OnKeyHoverIn(GameObject key)
	{
		if (InteractionsAllowed && isTouchEnabled)
		{
			int keyIndex = GetKeyIndex(key);
			Anims.Cancel(keys[keyIndex].transform);
			// Shows the pressed overlay fully and keeps the key shrunk until hover ends or the
			// keypad resets.
			keys_d[keyIndex].alpha = 1;
			key.transform.localScale = Vector3.one * pressedButtonScaleDownTo;
		}
	}

	public void OnKeyHoverOut(GameObject key)
	{
		if (InteractionsAllowed && isTouchEnabled)
		{
			int keyIndex = GetKeyIndex(key);
			Anims.Cancel(keys[keyIndex].transform);
			// One duration, taken from Interpolation.Interpolate with the key's current x scale,
			// drives both the overlay fade and the scale back to 1.
			float thisTime = Interpolation.Interpolate(animsIntervalsFindItemFadeOut, 0, pressedButtonScaleDownTo, 1, key.transform.localScale.x, Interpolation.type.Linear);
			Anims.Perform(new Anims.FadeTo(thisTime, 0),   keys_d[keyIndex]);
			Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(thisTime, 1), Interpolation.type.SineIn),  key);
		}
	}



	/// <summary>
	/// Returns every key to full size, hides pressed overlays and marks, then re-enables controls
	/// and touch.
	/// </summary>
	void ResetKeypad()
	{
		for (int i = 0; i < keys.Length; i++) 
		{
			keys[i].transform.localScale = Vector3.one;
			keys_d[i].alpha = 0;


			if (marks[i].gameObject.activeSelf)
			{
				Anims.Cancel(marks[i]);
				marks[i].gameObject.SetActive(false);
			}


		}

		EnableControlsAfterAnims();
		isTouchEnabled = true;
	}

	int GetKeyIndex(GameObject key)
	{
		for (int i = 0; i < keys.Length; i++)
		{
			if (keys[i].gameObject == key) 
			{
				return i;
			}
		}

		// Returns -1 when the object is not a keypad key, and callers index arrays with the result
		// directly.
		return -1;
	}

	/// <summary>
	/// codes is indexed by digit, so it needs at least ten entries. pressedInd arrives as a digit
	/// and is turned into an array index, so digit 0 becomes 9.
	/// </summary>
	public void OnKeycodesUpdated(int[] codes, int pressedInd)
	{
		pressedInd = GetKeyIndexFromNumber(pressedInd);

		for (int i = 0; i < keys.Length; i++) 
		{
			int number = codes[GetKeyNumberFromIndex(i)];
			
			var sprite = keyDigits[i];

			// Code -1 marks a key wrong and 1 marks it right. A visible mark only changes sprite,
			// while a hidden one appears only on the pressed key, fading in from alpha 0. Code -3
			// and any other code leave the key untouched.
			switch (number) 
			{
				case -1:
					{
						sprite.color = Vars.i.GetColor("WordLength_keypad_color");
						
						UISprite thisMark = marks[i];
						if (thisMark.gameObject.activeSelf)
						{
							
							thisMark.spriteName = "key_wrong";
						}
						else if (i == pressedInd)
						{
							thisMark.spriteName = "key_wrong";
							thisMark.alpha = 0;
							thisMark.gameObject.SetActive(true);
							Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsIntervalsFindItemFadeOut, 1.0f), Interpolation.type.SineIn), thisMark);
						}
						
					}
					break;
				case 1:
					{
						sprite.color = Vars.i.GetColor("WordLength_keypad_color");

						UISprite thisMark = marks[i];
						if (thisMark.gameObject.activeSelf)
						{
							
							thisMark.spriteName = "key_right";
						}
						else if (i == pressedInd)
						{
							thisMark.spriteName = "key_right";
							thisMark.alpha = 0;
							thisMark.gameObject.SetActive(true);
							Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(animsIntervalsFindItemFadeOut, 1.0f), Interpolation.type.SineIn), thisMark);
						}
					}
					break;
					case -3:
					{
						break;
					}
			}

		}
	}

	protected override void DoSimulateCorrectAnswer()
	{
		// A correct answer is simulated with the real letter count, and a wrong one with one less.
		DispatchEvent(new ZENLALIA.Events.SingleTouch(GetActualWordLength()));
	}

	protected override void DoSimulateWrongAnswer()
	{
		DispatchEvent(new ZENLALIA.Events.SingleTouch(GetActualWordLength() - 1));
	}
	
	/// <summary>
	/// Counts letters without line breaks: "ab\ncd" gives 4, not its string length of 5. A word
	/// with no newline returns its Length directly.
	/// </summary>
	private int GetActualWordLength()
	{
		var splitLines = theWord.Split('\n');
		
		if(splitLines.Length == 1)
		{
			return theWord.Length;
		}
		
		int actualLength = 0;
		for(int i = 0; i < splitLines.Length; i++)
		{
			actualLength += splitLines[i].Length;
		}
		
		return actualLength;
	}

	public override bool AnswerIsGradual
    {
        get { return false; }
    }
}
