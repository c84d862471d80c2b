/*
 * Scrolls a clipped credits label upward on its own, stops when OnScrollOn is called and starts
 * again a set delay after OnScrollOff, and shows the app version and a user id. Awake looks up
 * child widgets by fixed paths, hooks the close handlers and fills the labels. OnEnable moves the
 * content one screen height down, and Update then moves the panel up while moving the clip offset
 * down by the same amount, so the content scrolls inside a clip window that stays still. Show
 * registers a back-key handler and stores an optional action, which Hide runs after deactivating
 * the object.
 */
using System;
using System.Collections;
using UnityEngine;
using ZENLALIA;
using ValleRia.Actions;
using ValleRia.Core;

public class CreditsScene : MonoBehaviour 
{
	private bool initialized = false;
	public UIPanel scrollPanel;
	public UILabel text;
    private bool scrolling = true;
    private const float scrollVel = 70;
	public float timeBeforeRestartScroll;

	private float textHeight;
	private float screenHeight;
    private float timer;

    public float textTimeToAccelerate = 0.5f;

    private UIButton m_closeButton;
    private UIButton m_bgButton;
    private UILabel m_versionText;
    private UILabel m_idText;

    private IAction m_closeAction;


    private void Awake()
    {
        SetupReferences();
        SetupHandlers();
        SetupLabels();

        FillText();
    }


    private void SetupReferences()
    {
        m_closeButton = transform.FindChild("0_BG")
                                 .FindChild("btn_close")
                                 .GetComponent<UIButton>();


        m_bgButton = transform.FindChild("background")
                              .GetComponent<UIButton>();

        m_versionText = transform.FindChild("0_BG")
                                 .FindChild("version")
                                 .FindChild("version_table")
                                 .FindChild("val_version")
                                 .GetComponent<UILabel>();

        m_idText = transform.FindChild("0_BG")
                            .FindChild("user_id")
                            .FindChild("user_id_table")
                            .FindChild("val_id")
                            .GetComponent<UILabel>();
    }


    private void SetupHandlers()
    {
        // One delegate, bound to Hide by name, is shared by the close button and the full-screen
        // background, so a touch on either closes the credits.
        EventDelegate hideClsBtn = new EventDelegate(this, "Hide");
        m_closeButton.onTouchOff.Add(hideClsBtn);
        m_bgButton.onTouchOff.Add(hideClsBtn);
    }


    private void SetupLabels()
    {
        m_versionText.text = SW.AppHelper.Version;

		string userId = Brimenex.Core.Luminus.Instance.UserToken;

		// A null or empty current token falls back to the last used one.
		if (string.IsNullOrEmpty(userId))
		{
			userId = Brimenex.Core.Luminus.Instance.UserTokenOrLastUsed;
		}

		m_idText.text = userId;
    }

	
	private void FillText()
	{
		// The clip height (w) and the label's measured height set the wrap limits used in Update.
		screenHeight = scrollPanel.baseClipRegion.w;
		textHeight = text.CalculateBounds().size.y;
	}


	private void OnEnable () 
	{
		if(!initialized)
		{
			FillText();
			initialized = !initialized;
		}
		
		// Moving the panel down and the clip offset up by the same amount shifts only the content,
		// so the text starts one screen below view. The shift is applied again on every enable.
		scrollPanel.transform.localPosition += (Vector3.down * screenHeight);
		scrollPanel.clipOffset += (Vector2.up * screenHeight);

        // This halts scrolling and starts it again after timeBeforeRestartScroll seconds.
        OnScrollOff();
        ZENLALIAAnalytics.instance.Credits();
    }


    private void Update()
    {

		if(scrolling)
        {
			// The speed is 70 units per second. Position and clip offset change in opposite
			// directions, so their y sum stays the same.
			float delta = scrollVel * Time.deltaTime;
            scrollPanel.transform.localPosition += (Vector3.up * delta);
            scrollPanel.clipOffset -= (Vector2.up * delta);
		}

		// Wrap limits, e.g. textHeight 2000 and screenHeight 600: above y 2060 the panel resets to
		// -600; below -600 it jumps up by 2660, close to the upper limit.
		if(scrollPanel.transform.localPosition.y < -screenHeight)
        {
			scrollPanel.transform.localPosition += (Vector3.up * (textHeight + screenHeight * 1.1f));
			scrollPanel.clipOffset -= (new Vector2(0, textHeight + screenHeight * 1.1f));
		}
        else if(scrollPanel.transform.localPosition.y > textHeight + screenHeight * 0.1f)
        {
			scrollPanel.transform.localPosition = (Vector3.down * screenHeight);
			// The reset sets position y to -screenHeight and clip offset y to +screenHeight
			// together.
			scrollPanel.clipOffset = new Vector2(scrollPanel.clipOffset.x, screenHeight);
		}
	}


	public void OnScrollOn()
	{
		// StopCoroutine by string only stops coroutines that were started by string, which is why
		// OnScrollOff uses the string form.
		StopCoroutine("StartAutoScroll");
		scrolling = false;
	}


    public void OnScrollOff()
    {
        scrolling = false;
        StartCoroutine("StartAutoScroll");

	}
	private IEnumerator StartAutoScroll()
	{
		yield return new WaitForSeconds(timeBeforeRestartScroll);
		scrolling= true;
        timer = 0f;
	}


    private void OnClosePressed()
    {
        Hide();
    }


    public void Show( IAction _closeAction = null )
    {
        // Hide removes this handler again, so each Show/Hide pair leaves the back-key list
        // unchanged.
        HardKeyInput.instance.AddBackHandler( Hide );

        m_closeAction = _closeAction;

        gameObject.SetActive(true);           
    }


    public void Hide()
    {
        HardKeyInput.instance.RemoveBackHandler( Hide );

        // The click sound plays on every Hide, including one from the back key.
        SoundManager.instance.PlaySoundOnce( GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN );

        gameObject.SetActive(false);

        // The exit analytics event and the close action run only when Show was given an action.
        if ( m_closeAction != null )
        {
            ZENLALIAAnalytics.instance.ExitScene("Credits");
            m_closeAction.Execute();
        }
    }
}
