/*
 * Runs the full-screen insane round announcement: a black background fades in and out behind a
 * message sprite that scales up, waits and hides, while a ring of light bulbs laid out around that
 * sprite blinks in a chasing pattern. Durations, counts and colours come from Vars. The
 * announcement ends in InsaneMsgHide, reached either by the label animation's timer or by a touch
 * once the non-skippable period is over; it runs the callback and destroys the object.
 */
using System;
using UnityEngine;

public class InsaneLayer : GraphicLayer
{
    public Action callback = null;
    public UILabel insaneMsg;
    public UISprite insaneSprite;
    public GameObject lightSprites;

    private float bulbsUpdateDt;
    private UITexture insaneBG;
    /// <summary>
    /// One entry per bulb holding that bulb's UISprite components by position; index 0 is
    /// positioned, indices 1 and 2 fade in and out.
    /// </summary>
    private UISprite[][] lightBulbs;
    /// <summary>
    /// False until the non-skippable duration passes, and false again after a skip so a second
    /// touch does nothing.
    /// </summary>
    private bool allowSkip;
    private int bulbCounter;
    private int maxBulbs;
    private int litBublesGap;

    private void Start()
    {
        maxBulbs            = Vars.i.GetInt("insane_bulbs_total");
        litBublesGap        = Vars.i.GetInt("insane_bulb_switching_gap");
        bulbsUpdateDt       = Vars.i.GetFloat("insane_bulb_update_interval");

        int topRowBulbs     = Vars.i.GetInt("insane_top_row_bulbs");
        // Bulbs left over after the top and bottom rows are split between the two sides: 20 bulbs
        // with 6 per row gives (20-12)/2 = 4 per side.
        int sideColBulbs    = (maxBulbs - (2 * topRowBulbs)) / 2;

        allowSkip           = false;

        float lastsFor      = Vars.i.GetFloat("insane_round_wait_delay");
        
        Anims.Action[] showBGAction =
        {
            new Anims.FadeTo(Vars.i.GetFloat("insane_round_bg_fade_in"), Vars.i.GetFloat("insane_round_bg_opacity")),
            new Anims.Delay(lastsFor),
            new Anims.FadeTo(Vars.i.GetFloat("insane_round_bg_fade_out"), 0.0f)
        };

        Anims.Action[] showLabelAction =
        {
            new Anims.ActionEase( new Anims.ScaleTo(Vars.i.GetFloat("insane_round_lbl_fade_in"), Vector3.one), 
                                                       Interpolation.type.BackOut),
            new Anims.Delay(lastsFor),
            new Anims.Callback(StopBlinking),
            new Anims.Callback(InsaneMsgHide),
            new Anims.FadeTo(Vars.i.GetFloat("insane_round_lbl_fade_out"), .0f)
        };
        
        insaneBG = GetSolidBlackFullScreenBG();
        insaneBG.alpha = 0;

        // The background's panel is placed one depth below this layer's panel so it draws behind
        // the message.
        insaneBG.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth - 1;

        Anims.Perform(showBGAction              , insaneBG);
        Anims.Perform(showLabelAction           , insaneSprite);

        // Adding the background's depth keeps the message sprite above it; the label and every
        // bulb layer get the same offset.
        insaneSprite.depth      += insaneBG.depth;
        
        insaneMsg.text               = TextManager.Translate("msgInsaneRound");
        insaneMsg.color              = Vars.i.GetColor("insane_round_msg_col");

        insaneMsg.depth         += insaneBG.depth;
        
        Bounds lightLims        = insaneSprite.CalculateBounds();

        // Scaling min and max by these factors shrinks the bulb frame to 88.5% of the sprite's
        // width and 82% of its height, and sets z to 0.
        float xLightsReduce     = 0.885f;
        float yLightsReduce     = 0.820f;

        lightLims.SetMinMax(new Vector3( lightLims.min.x * xLightsReduce, lightLims.min.y * yLightsReduce ),
                            new Vector3( lightLims.max.x * xLightsReduce, lightLims.max.y * yLightsReduce ));

        lightBulbs              = new UISprite[maxBulbs][];
        
        float tMaxX             = lightLims.size.x;

        float tMaxY             = lightLims.size.y;

        // The width is split into one slot per top-row bulb and the height into the side bulbs
        // plus two slots for the rows; 60 units tall with 4 side bulbs gives a step of 10.
        float tXStep            = tMaxX / (topRowBulbs);
        float tYStep            = tMaxY / (sideColBulbs + 2);

        Vector3 pos             = Vector3.zero;

        // After subtracting half the size at placement, the first bulb lands centred in the first
        // width slot and (side+1)/2 steps above centre, which is 25 units in the 60-unit example.
        pos.x                   = lightLims.size.x / 2.0f;
        pos.y                   = lightLims.size.y / 2.0f;

        pos.x                   -= ((topRowBulbs) / 2.0f) * tXStep;
        pos.x                   += tXStep / 2.0f;

        pos.y                   += ((sideColBulbs) / 2.0f) * tYStep;
        pos.y                   += 0.5f * tYStep;  

        // Bulbs run clockwise from top-left; with 6 per row and 4 per side: 0-5 top row, 6-10 down
        // the right edge ending at the bottom-right corner, 11-15 leftward along the bottom ending
        // at the bottom-left corner, 16-19 up the left edge.
        for(int i = 0; i < maxBulbs; i++) 
        {
            Vector3 linePos     = pos;

            if(i < topRowBulbs)
            {
                linePos         = pos;
                linePos.x       += i * tXStep;
            }
            else if(i <= topRowBulbs + sideColBulbs)
            {
                linePos         = pos;
                linePos.x       += (topRowBulbs - 1) * tXStep;

                int index       = i - (topRowBulbs - 1);

                linePos.y       -= index * tYStep;
            }
            else if(i < 2 * topRowBulbs + sideColBulbs)
            {
                linePos         = pos;

                linePos.x       += (topRowBulbs - 1) * tXStep;
                linePos.y       -= (sideColBulbs + 1) * tYStep;

                int index       = i - (topRowBulbs + sideColBulbs);

                linePos.x       -= index * tXStep;
            }
            else if(i < maxBulbs)
            {
                linePos         = pos;
                linePos.y       -= (sideColBulbs + 1) * tYStep;

                // In the example i=16 gives index 1, one step above the bottom row, and i=19 gives
                // index 4, one step below the top row.
                int index       = i - (2 * topRowBulbs + sideColBulbs - 1);

                linePos.y       += index * tYStep;
            }

            GameObject bulb = (GameObject) Instantiate(lightSprites);
            
            // The prefab root must carry at least three UISprite components, read by position.
            lightBulbs[i]   = bulb.GetComponents<UISprite>();
            
            lightBulbs[i][0].transform.parent       = insaneSprite.transform;
            
            lightBulbs[i][0].transform.localPosition   
                            = linePos - lightLims.size / 2f;
            
            lightBulbs[i][1].alpha                  = 0.0f;
            lightBulbs[i][2].alpha                  = 0.0f;
            
            lightBulbs[i][0].depth                  += insaneBG.depth; 
            lightBulbs[i][1].depth                  += insaneBG.depth; 
            lightBulbs[i][2].depth                  += insaneBG.depth;

            
            lightBulbs[i][0].transform.localScale   = Vector3.one;   
            lightBulbs[i][1].transform.localScale   = Vector3.one;   
            lightBulbs[i][2].transform.localScale   = Vector3.one;  

            // The message sprite starts at zero scale so its ScaleTo step grows it to full size.
            insaneSprite.transform.localScale       = Vector3.zero;
        }

        StartBlinking();

        float nonSkippableDur                       = Vars.i.GetFloat("insane_non_skippable_duration");
        // Touches are ignored until this delay has passed.
        Anims.PerformAfterDelay(new Anims.Callback(EnableSkip), gameObject, nonSkippableDur);
    }

    public void OnTouch()
    {
        if(allowSkip)
        {    
            InsaneMsgHide();
            allowSkip = false;
        }
    }

    public void ForceSkip()
    {
        allowSkip = true;
        // Setting the flag first lets OnTouch hide the message even during the non-skippable
        // period.
        OnTouch();  
    }

    private void StartBlinking()
    {
        bulbCounter = 0;
        // UpdateBlubs increments before use, so the first lit set uses phase 1.
        UpdateBlubs();
    }

    private void StopBlinking()
    {
    }

    private void InsaneMsgHide()
    {
        if(callback != null )
            callback(); 

        Destroy(gameObject);
    }
        
    /// <summary>
    /// Each call advances the phase and reschedules itself by name; with a gap of 3 the ticks light
    /// bulbs 1,4,7, then 2,5,8, then 0,3,6. The gap must be at least 1 because it is the modulus.
    /// </summary>
    private void UpdateBlubs()
    {
        bulbCounter++;

        if(bulbCounter >= litBublesGap)
        {
            bulbCounter = 0;
        }

        for(int i = 0; i < maxBulbs; i++)
        {
            if(i % litBublesGap == bulbCounter)
            {
                TurnOnBulb(i);
            }
            else
            {
                TurnOffBulb(i);
            }
        }

        Invoke("UpdateBlubs", bulbsUpdateDt);
    }

    private void TurnOnBulb(int blub)
    {
        float onDur = Vars.i.GetFloat("insane_bulb_on_dur");

        // All three sprites share the bulb's GameObject, so this one cancel stops any fade still
        // running on both layers before the new fade starts.
        Anims.Cancel(lightBulbs[blub][0].gameObject);
        Anims.Perform(new Anims.FadeIn(onDur), lightBulbs[blub][1]);
        Anims.Perform(new Anims.FadeIn(onDur), lightBulbs[blub][2]);
    }

    private void TurnOffBulb(int blub)
    {
        float offDur = Vars.i.GetFloat("insane_bulb_off_dur");

        Anims.Cancel(lightBulbs[blub][0].gameObject);
        Anims.Perform(new Anims.FadeOut(offDur), lightBulbs[blub][1]);
        Anims.Perform(new Anims.FadeOut(offDur), lightBulbs[blub][2]);            
    }

    private void EnableSkip()
    {
        allowSkip = true;
    }
}
