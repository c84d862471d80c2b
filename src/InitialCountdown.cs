/*
 * Shows the numbered countdown before a minigame starts: it hides loading gears, loads a themed
 * background atlas and screen borders, fills in an instruction or tip line, then ticks once per
 * second. Each tick shows the current number sprite with a beep and a scale-up animation and
 * schedules the next tick by name through Invoke; when the count reaches zero it runs the caller's
 * callback and destroys its own object.
 */
using System;
using ZENLALIA.Content;
using ZENLALIA.Flow;
using ValleRia.Application;
using ValleRia.Core;
using UnityEngine;

/// <summary>
/// Initial countdown.
/// </summary>
public class InitialCountDown : MonoBehaviour
{
    public UIAtlas dummyAtlas;
    public UISprite background;

    public UISprite numberSprite;

    public AudioClip SND_ID_COUNTDOWN_BEEP;

    public int topBorderRot;
    public int botBorderRot;

    public UISprite  victorianFrame;
    public UILabel   instructionsLbl;

	private string   m_theme;
	/// <summary>
	/// Whole seconds still to show; drops by one per tick.
	/// </summary>
	private int      m_remainingSec;
	/// <summary>
	/// Run on the tick where the count reaches zero, just before the object is destroyed.
	/// </summary>
	private Action   m_callback;


	/// <summary>
	/// The theme string picks bundles and is also built into sprite names, so it must match
	/// existing assets.
	/// </summary>
	public void StartCountdown(string _gameID, TimeSpan _time, string _theme, Action _callback)
	{
        ActionFactory.CreateHideLoadingGears().Execute();

        m_theme = _theme;
        m_callback = _callback;

        
        SetupInstructions(_gameID);


        // Get and load atlas asset bundle
        string bundle;
        // Only "mayan" has its own background bundle; every other theme uses the victorian bundle
        // while the sprite name still uses the theme string.
        if(m_theme == "mayan")
        { 
            bundle = "countdown-mayanBG-atlas";
        }
        else
        {
            bundle = "countdown-victorianBG-atlas";
        }
        ZENLALIA.SceneUtils.LoadAtlas(background,	"Prefabs/DummyAtlases/Common/countdown-atlas", 
            							"Common/",	
                                        bundle, 
                                       "321back-" + m_theme);

        string prefabstr;
        
        if (m_theme == "mayan")        
            prefabstr = "Prefabs/DummyAtlases/Borders/borders-321back-" + m_theme;        
        else        
            prefabstr = "Prefabs/DummyAtlases/Borders/borders-321back-" + m_theme;


        GraphicLayer.ins.CreateScreenBorders(this.gameObject, prefabstr,0,0);


        // Fractions are dropped: 3.9 seconds gives 3, shown as 3, 2, 1 one second apart, with the
        // callback one second after the 1; zero or negative time runs the callback at once.
        m_remainingSec = (int)_time.TotalSeconds;
        CountDownNextPhase();
    }

  

    private void SetupInstructions(string _gameID)
    {
        // Every theme other than mayan shows the victorian frame.
        if(!m_theme.Equals("mayan"))
        {
            victorianFrame.gameObject.SetActive(true);
        }

        instructionsLbl.gameObject.SetActive(true);
        SetupInstructionsLbl(_gameID);

    }

    private void SetupInstructionsLbl(string _gameID)
    {
        SetInstructionsLblText(_gameID);
        RepositionInstructionsLbl();
    }

    private void SetInstructionsLblText(string _gameID)
    {
        // A tip replaces the instructions only once the play count reaches this configured value
        // and a non-empty tip exists; otherwise the instructions stay.
        int showTipOnXPlays = Vars.i.GetInt("minigame_countdown_times_show_tip");

        // Show the game's instructions from sprocket
        string instructions = SprocketSpeechProvider.GetInstructions(_gameID).Replace("\n", " ");

        // After enough plays, show a game tip instead
        int playCount = ZENLALIAMetrics.Instance.GetGamesPlayed(_gameID);
        if( playCount >= showTipOnXPlays)
        {
            string tip = TextManager.GetRandomGameTip(_gameID);
            if(!string.IsNullOrEmpty(tip))
            {
                instructions = tip;
            }
        }

        instructionsLbl.text = instructions;

    }

    private void RepositionInstructionsLbl()
    {
        // Labels printed at most 32 units high are raised by 2 units; taller labels keep their
        // position.
        const float thresholdValue = 32f;

        float totalLabelHeight = instructionsLbl.printedSize.y;
        if(totalLabelHeight <= thresholdValue)
        {
            Vector3 lblPos = instructionsLbl.transform.localPosition;
            lblPos.y += 2.0f;
            instructionsLbl.transform.localPosition = lblPos;
        }

    }

	private void CountDownNextPhase()
	{
		if(m_remainingSec <= 0)
		{
			m_callback();
			Destroy(this.gameObject);
		}
		else
		{
			// The next tick is scheduled first and by method name, so renaming CountDownNextPhase
			// would end the countdown after the first number.
			this.Invoke("CountDownNextPhase", 1.0f);
			// With 3 seconds left and theme mayan the sprite name is countdown3-mayan.
			numberSprite.spriteName = "countdown" + m_remainingSec + "-" + m_theme;

            SoundManager.instance.PlaySoundOnce(SND_ID_COUNTDOWN_BEEP);

            numberSprite.transform.localScale = Vars.i.GetFloat("minigame_countdown_start_scale") * Vector3.one; ;
            Vector3 toScale = Vars.i.GetFloat("minigame_countdown_end_scale") * Vector3.one; ;

            // Cancelling first restarts the scale animation from the start scale each tick instead
            // of layering onto the previous one.
            Anims.Cancel(numberSprite.gameObject);
            Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(1.0f, toScale),
					                              Interpolation.type.BackOut),
						                              numberSprite);
            m_remainingSec--;
		}
	}

    /// <summary>
    /// Only on Windows Phone are unused assets unloaded when the countdown object goes away.
    /// </summary>
    private void OnDestroy()
    {
        if(SW.CurrentPlatform == PlatformConsts.Platform.WINDOWS_PHONE)
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
