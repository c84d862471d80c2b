/*
 * Shows a heart socket for a minigame's results and opens an upsell panel when its button is
 * released. Initialize must run before Animate or the glow, because it reads every timing, ease
 * and alpha limit from Vars and records where the hatch comes to rest. Animate either snaps to the
 * end state or slides the hatch down and fills the background light, then grows and lights the
 * heart. StartGlowAnimation, reached from the snapped path or called from outside, pulses the
 * lights between two alpha limits on a repeating Invoke timer while m_isGlowing holds.
 */
using ZENLALIA.Flow;
using UnityEngine;

public class ResultsHeartPanel : MonoBehaviour
{
	private const string SND_HATCH = "SND_GLASS_COVER";
    public UIButton m_button;

    public UIPanel m_leftPanel;
    public UIPanel m_heartBGLightPanel;
    public UISprite m_heartBackgroundLight;
    public UIPanel m_heartPanel;
    public UISprite m_heartMultiply;
    public UISprite[] m_heartLightSprites;
    public UISprite m_heartSprite;
    public UIWidget m_heartLightsWidget;
    public UIPanel m_hatchPanel;
    public UISprite m_hatch;
	private bool m_animating;

	private Vector3 m_hatchFinalPosition;
	private float m_hatchTime;
	private Interpolation.type m_hatchEase;

	private float m_heartTime;
	private Interpolation.type m_heartEase;
	private float m_heartStartSize;

	private float m_duration;
	public float Duration {
		get { return m_duration; }
	}

	private string m_minigame;

	//GLOW Settings
	private float m_glowTime;
	private float m_maxGlowAlpha;
	private float m_minGlowAlpha;
	private bool m_isGlowing;

	private Interpolation.type m_glowEaseIn;
	private Interpolation.type m_glowEaseOut;

    void Awake() {

    }

    /// <summary>
    /// Order matters: handlers are registered and the hatch's resting position and timings are read
    /// before the heart is shrunk to its start size, and the button starts with its collider off
    /// until EnableButton(true) is called.
    /// </summary>
    public void Initialize() {
        SetupHandlers();
        SetupAnimationValues();
        SetAnimationInitialState();
		EnableButton(false);
	}

    public void SetMinigame(string _minigame) {
        m_minigame = _minigame;
    }

    private void SetupHandlers() {
        m_button.onTouchOff.Add(new EventDelegate(this, "OnButtonTouchOff"));
    }

	public void EnableButton(bool _enable) {

		// Exceptions from reaching the button's collider are logged and swallowed, so callers
		// carry on either way.
		try {
			m_button.GetComponent<Collider2D>().enabled = _enable;
		}
		catch (System.Exception error) {
			// Not sure why this is happening -- this is a bad hotfix.
			ValleRia.Logging.Logger.Error("Caught error while attempting to enable heart button. Error=" + error);
			ValleRia.Logging.Logger.Debug("this: " + this + ", button: " + (m_button != null ? m_button.ToString() : string.Empty) + ", collider= " + (m_button != null ? m_button.GetComponent<Collider2D>() + "" : string.Empty));
		}
	}

	private void OnButtonTouchOff() {
		// On release, opens the eternal heart upsell panel focused on energy, with a no-op action
		// and the minigame name from SetMinigame, which is null if that was never called.
		ShopActionFactory.CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus.Energy, 
															new ValleRia.Actions.NullAction(),
															"MinigameResultsHeartSocket",
                                                            m_minigame).Execute();
	}

	/// <param name="_duration">is the minigame length</param>
	public void Animate(float _duration = 0) {
		// Zero, the default, snaps to the finished look and starts the glow; any other value plays
		// the two-stage animation, whose length comes from configuration, not from this argument.
		if (_duration == 0) {
			SetAnimationFinalState();
		}
		else {
			ActionFactory.CreatePlaySound(SND_HATCH).Execute();
			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_hatchTime,m_hatchFinalPosition),m_hatchEase),m_hatch.gameObject);
			Anims.Perform(new Anims.ActionEase(new Anims.FillTo(m_hatchTime,1),m_hatchEase),m_heartBackgroundLight);
			// The heart stage is chained by running OnHatchFinished after the hatch time, so it
			// begins as the hatch reaches its end position.
			Anims.PerformAfterDelay(new Anims.Callback(OnHatchFinished),this.gameObject,m_hatchTime);
		}
	}

	private void OnHatchFinished() {
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_heartTime,0),m_heartEase),m_heartMultiply.gameObject);
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_heartTime,1),m_heartEase),m_heartLightsWidget.gameObject);
		Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(m_heartTime,1),m_heartEase),m_heartPanel.gameObject);
	}

	private void SetupAnimationValues() {
		m_hatchFinalPosition = m_hatch.transform.localPosition;
		// The hatch ends one hatch height below where it sits now, e.g. at y 20 with height 60 it
		// slides to y -40; this reads the current position, so it must run before anything moves
		// the hatch.
		m_hatchFinalPosition -= Vector3.up*m_hatch.height;
		m_hatchTime = Vars.i.GetFloat("gameresults_heart_panel_hatch_time");
		m_hatchEase = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type),Vars.i.GetString("gameresults_heart_panel_hatch_ease"));

		m_heartTime = Vars.i.GetFloat("gameresults_heart_panel_heart_time");
		m_heartEase = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type),Vars.i.GetString("gameresults_heart_panel_heart_ease"));
		m_heartStartSize = Vars.i.GetFloat("gameresults_heart_panel_heart_start_size");

		m_duration = m_hatchTime + m_heartTime;

		m_glowTime = Vars.i.GetFloat("gameresults_heart_panel_glow_time");
		m_maxGlowAlpha = Vars.i.GetFloat("gameresults_heart_panel_max_glow");
		m_minGlowAlpha = Vars.i.GetFloat("gameresults_heart_panel_min_glow");

		m_glowEaseIn = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type),Vars.i.GetString("gameresults_heart_panel_glow_ease_in"));
		m_glowEaseOut = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type),Vars.i.GetString("gameresults_heart_panel_glow_ease_out"));
	}

	private void SetAnimationInitialState() {
		m_heartPanel.transform.localScale = new Vector3(m_heartStartSize,m_heartStartSize,m_heartStartSize);
		m_heartPanel.alpha = 1;
		m_heartLightsWidget.alpha = 0;
	}

	private void SetAnimationFinalState() {
		m_heartPanel.transform.localScale = new Vector3(1,1,1);
		m_heartPanel.alpha = 1;
		m_heartMultiply.alpha = 0;
		m_heartLightsWidget.alpha = 1;
		m_hatch.transform.localPosition = m_hatchFinalPosition;
		StartGlowAnimation();
	}

	public void StartGlowAnimation() {
		m_heartLightsWidget.alpha = m_maxGlowAlpha;
		m_isGlowing = true;
		FadeOutLights();
		Invoke("OnGlowFade",m_glowTime);

	}

	private void StopGlowAnimation() {
		m_heartLightsWidget.alpha = m_maxGlowAlpha;
		m_isGlowing = false;
		CancelInvoke("OnGlowFade");
	}

	/// <summary>
	/// Each tick reverses the fade: once alpha has come down to the minimum it fades back up,
	/// otherwise it fades down, and the next tick is scheduled one glow time later only while
	/// m_isGlowing holds.
	/// </summary>
	private void OnGlowFade() {
		if (m_isGlowing) {
			if (m_heartLightsWidget.alpha <= m_minGlowAlpha)
			{
				FadeInLights();
			}
			else {
				FadeOutLights();
			}
			Invoke("OnGlowFade",m_glowTime);
		}
	}

	private void FadeInLights() {
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_glowTime,m_maxGlowAlpha),m_glowEaseIn),m_heartLightsWidget);
	}

	private void FadeOutLights() {
		Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(m_glowTime,m_minGlowAlpha),m_glowEaseOut),m_heartLightsWidget);
	}

}
