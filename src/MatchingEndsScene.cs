/*
 * Shows a flipping word panel and two option buttons, and grades the player's left or right tap
 * against whether the shown words match. On the first UpdateUI the buttons are disabled and the
 * label's rest position is stored; 0.1 s later the start words flip in, and 2 s after that Refresh
 * shows the level words and re-enables input. Later UpdateUI calls go through ResetAll, so the
 * refresh lands about 0.3 s after the call. A tap runs OnAnswerTouched, which locks input and
 * dispatches CorrectAnswer or WrongAnswer. AnimateAnswer fades a light in, then fades both lights
 * out and dispatches AnswerAnimated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZENLALIA.Model.Events;
using ZENLALIA;

public class MatchingEndsScene : GameScene
{
    const string SND_SCRAMBLEDWORDS_BUTTON_CLICK   = "SND_SCRAMBLEDWORDS_BUTTON_CLICK";
    const string SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP  = "SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP";

    MatchingEndsLevelParams lp;
    float fadeInValue;
    float answerFadeDuration;
    float itemHitDur;
    public bool needsUpdate;
    float itemLabelAnimationFrameDuration, itemLabelYScale;
    public AudioClip MATCHING_ENDS_TAP;
    public UISprite itemBG;
    public UILabel itemLabel, itemLabelDyn;
    UILabel m_currLabel;
    bool m_firstTime = true;  //to store orig loc of label;
    Vector3 m_labelOrigPosition;
    public UIButton optionLeftButton, optionRightButton;
    public UISprite lightTop, lightBottom;
    public UISprite[] topLights, bottomLights;

    float lightFadeInDuration, lightFadeOutDuration;

    public override bool UpdateUI(LevelParams parameters)
    {
        // The cast throws if the scene is given any other LevelParams type.
        lp = (MatchingEndsLevelParams) parameters;
        if (!lp.FirstTime)
        {
            needsUpdate = false;
            CallFunc(() => { ResetAll(parameters); },0.1f);
        }
        else
        {
            EnableOptionButtons(false);
            // Needs m_currLabel, which SetupLabel sets in InitUICustom, and must run before the
            // first ItemLabelAnimation, because that coroutine moves the label back to
            // m_labelOrigPosition.
            StoreLabelOrigPosition();
            Anims.PerformAfterDelay(new Anims.Callback(ShowFirstAnswer), gameObject, 0.1f);
        }
        
        return true;
    }

#region Base functions

    void StoreLabelOrigPosition()
    {
        if(m_firstTime)
        {
            m_firstTime = false;
            m_labelOrigPosition = m_currLabel.transform.localPosition;
        }
    }

    /// <summary>
    /// index is not used here except to be passed on in the AnswerAnimated event.
    /// </summary>
    public void AnimateAnswer(int index, bool correct, bool withSound)
    {   
        ShowLight(correct);
        if(withSound)
        {
            // PlayAnswerSound is true only while the correct or wrong sound call runs.
            PlayAnswerSound = true;
            if(correct)
                SoundCorrect();
            else
                SoundWrong();
            PlayAnswerSound = false;            
        }

        // Waits exactly the fade-in time, so the lights start fading out as soon as the chosen
        // light is fully shown.
        CallFunc(() => 
        {
            HideLights();
            
            DispatchEvent(new AnswerAnimated(index, correct));
        }, lightFadeInDuration);
      
    }
#endregion    
    void EnableOptionButtons( bool _enable )
    {
        optionLeftButton.GetComponent<BoxCollider2D>().enabled = _enable;
        optionRightButton.GetComponent<BoxCollider2D>().enabled = _enable;
    }
    void ShowLight( bool _correct )
    {
        // A correct answer lights the top sprite and a wrong one the bottom sprite.
        UISprite __light = _correct ? lightTop : lightBottom;  

        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(lightFadeInDuration, 1.0f), Interpolation.type.ExpoOut), __light.gameObject);
    }   
    void HideLights()
    {
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(lightFadeInDuration, 0.0f), Interpolation.type.ExpoIn), lightTop.gameObject);
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(lightFadeInDuration, 0.0f), Interpolation.type.ExpoIn), lightBottom.gameObject);
    }

    protected override void InitUICustom()
    {
        // The label frame duration and squash scale come from the ScrambledWords config keys, so
        // both scenes share these timings.
        itemLabelAnimationFrameDuration = Vars.i.GetFloat("ScrambledWords_item_label_frame_duration");
        itemLabelYScale = Vars.i.GetFloat("ScrambledWords_item_label_y_animation_scale");
        lightFadeInDuration = Vars.i.GetFloat("MatchingEnds_light_fade_duration");
        lightFadeOutDuration = lightFadeInDuration * 0.5f;
        SetupLabel();
        m_playAnswerSound = false;
        SetupHandlers();
    }

    void SetupLabel()
    {
        string currLang = TextManager.GetCurrentWordsLanguage();
        m_currLabel = itemLabel;
        // For "el" and "ru" the static label is hidden and the dynamic label is used instead;
        // every later text and transform change goes to m_currLabel.
        if(currLang.Equals("el") || currLang.Equals("ru"))
        {
            itemLabel.gameObject.SetActive(false);
            itemLabelDyn.gameObject.SetActive(true);
            m_currLabel = itemLabelDyn;
        }
    }

    void ShowFirstAnswer()
    {
        // The first panel shows lp.startWords; Refresh later replaces them with lp.words.
        string sTxt = GetAnswerText(lp.startWords, lp.lowerCase);
        SoundManager.instance.PlaySoundOnce(SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP);
        UpdateWordText( sTxt );

        CallFunc(()=> {
            Refresh(lp, true);
        }, 2.0f);
    }

    void ResetAll(LevelParams parameters, bool sound = true)
    {
        CallFunc(()=> {
            Refresh(parameters, sound);
        }, 0.2f);
    }

    void Refresh(LevelParams parameters, bool sound = true)
    {
        lp = (MatchingEndsLevelParams) parameters;
        string sTxt = GetAnswerText(lp.words, lp.lowerCase);
        
        UpdateWordText( sTxt );
   
        if(sound)
            SoundManager.instance.PlaySoundOnce(SND_SCRAMBLEDWORDS_WORD_PANEL_FLIP);

        // Refresh is where input comes back on after OnAnswerTouched turned it off.
        EnableControlsAfterAnims();
        EnableOptionButtons(true);
        EnableTouch();
        isTouchEnabled = true;
    }

    public void UpdateWordText(string text)
    {
        StartCoroutine(ItemLabelAnimation(text));
        // The coroutine waits three frame durations, so marking the anims as over after four
        // leaves one frame of margin; with a 0.1 s frame this is 0.4 s.
        ScheduleNecessaryAnimsOverTrue(4.0f * itemLabelAnimationFrameDuration);
    }
 
    string GetAnswerText(IList<string> _words, bool _lowerCase = false)
    {
        // Each word is cased first and then passed to ValidateWord, and the results are joined one
        // per line; with lowercase on, ["Ab","CD"] becomes "ab\ncd".
        return string.Join("\n", _words.ToList().ConvertAll(item => ValidateWord(RenderWord(item,_lowerCase),_lowerCase)).ToArray());
    }
    string RenderWord( string _word, bool _lowercase)
    {
        return _lowercase ? _word.ToLower() : _word.ToUpper();
    }
    string ValidateWord(string _word, bool _lowerCase)
    {
        // Only for lowercase Greek: a trailing σ is replaced by the final form ς, so "λογοσ"
        // becomes "λογος".
        if(_lowerCase && TextManager.GetCurrentWordsLanguage() == "el" && _word.ToLower().EndsWith ("σ"))
        {
            _word = _word.Substring(0, _word.Length-1) + "ς";
        }
        return _word;
    }

#region Animations

    /// <summary>
    /// Each step swaps the panel sprite and waits one frame duration. The steps are: squash the
    /// label's y, clear it and reset its position, set the new text while still squashed, then
    /// restore full scale.
    /// </summary>
    IEnumerator ItemLabelAnimation(string text)
    {
        itemBG.spriteName = "rotating-panel_3";
        Vector3 textScale = m_currLabel.transform.localScale;
        textScale.y = itemLabelYScale;
        m_currLabel.transform.localScale = textScale;

        yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
        itemBG.spriteName = "rotating-panel_4";
        m_currLabel.text = string.Empty;
        // Resetting to the stored position on every run keeps the 5-unit lowercase lift from
        // adding up over several refreshes.
        m_currLabel.transform.localPosition = m_labelOrigPosition;
        if(lp.lowerCase)
        {
            Vector3 _loc = m_currLabel.transform.localPosition;
            _loc.y += 5;
            m_currLabel.transform.localPosition = _loc; 
        }
        yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
        itemBG.spriteName = "rotating-panel_1";

        m_currLabel.text = text;

        textScale = itemLabel.transform.localScale;
        textScale.y = itemLabelYScale;
        m_currLabel.transform.localScale = textScale;

        yield return new WaitForSeconds(itemLabelAnimationFrameDuration);
        itemBG.spriteName = "rotating-panel_6";
        m_currLabel.transform.localScale = Vector3.one;
    }

#endregion


    public void DisplayWrongTouch()
    {
        ShowDebugMessage();
        // The necessary-anims flag is cleared before the answer event and set again after it.
        // needsUpdate stays true until the next non-first UpdateUI clears it.
        SetNecessaryAnimsOverFalse();
        Debug.Log("WRONG");
        DispatchEvent(new ZENLALIA.Model.Events.WrongAnswer(0));
        needsUpdate = true;
        SetNecessaryAnimsOverTrue();
    }

    public void DisplayCorrectTouch()
    {
        ShowDebugMessage();
        SetNecessaryAnimsOverFalse();
        Debug.Log("RIGHT");
        DispatchEvent(new ZENLALIA.Model.Events.CorrectAnswer(0));
        needsUpdate = true;
        SetNecessaryAnimsOverTrue();
    }

    public void SimulateAnswer(bool right)
    {
        // Unlike a real tap, this checks only InteractionsAllowed. It does not look at the touch
        // count or isTouchEnabled, and it does not disable the buttons.
        if(InteractionsAllowed)
        {
            if(right)
            {
                DisplayCorrectTouch();
            }
            else
            {
                DisplayWrongTouch();
            }
        }
    }
    
    private void ShowDebugMessage()
    {
        for (int i=0;i<lp.words.Count;i++)
        {
            ValleRia.Core.SW.Logger.Debug(string.Format("Word : {0}", lp.words[i]));
        }   
    }
    void SetupHandlers()
    {

        // The delegate names OnAnswerTouched and passes the button's GameObject, so the one
        // handler can tell which button fired; running this setup twice would add each handler
        // twice.
        EventDelegate OnClickBtnLeft = new EventDelegate(this,"OnAnswerTouched");
        OnClickBtnLeft.parameters[0] = new EventDelegate.Parameter(optionLeftButton.gameObject);
        optionLeftButton.onTouchOff.Add(OnClickBtnLeft);

        EventDelegate OnClickBtnRight = new EventDelegate(this,"OnAnswerTouched");
        OnClickBtnRight.parameters[0] = new EventDelegate.Parameter(optionRightButton.gameObject);
        optionRightButton.onTouchOff.Add(OnClickBtnRight);
        
    }

    public void OnAnswerTouched(GameObject answerButton)
    {
        // Requires exactly one touch. isTouchEnabled is cleared at once, so further taps are
        // ignored until Refresh sets it again.
        if(UICamera.touchCount == 1 && isTouchEnabled && InteractionsAllowed)
        {
            DisableTouch();
            isTouchEnabled = false;
            
            SoundManager.instance.PlaySoundOnce(MATCHING_ENDS_TAP);
            // Left is correct unless the words are Matching, and right is correct unless they are
            // Different.
            if(answerButton.gameObject == optionLeftButton.gameObject)
            {   
                    if(lp.match == MatchingEndsLevelParams.MatchState.Matching)
                    {
                        DisplayWrongTouch();
                    }else{
                        DisplayCorrectTouch();
                    }
            }else{

                    if(lp.match == MatchingEndsLevelParams.MatchState.Different)
                    {
                        DisplayWrongTouch();
                    }else{
                        DisplayCorrectTouch();
                    }
            }
            // Disabling the colliders blocks button taps until Refresh re-enables them.
            EnableOptionButtons(false);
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
        get { return false; }
    }
}
