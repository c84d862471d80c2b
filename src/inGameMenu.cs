/*
 * Runs the in-game pause menu: it pauses background music, offers resume, restart and a confirmed
 * exit, shows how-to-play text, and adjusts music and sound volume. The buttons call back into the
 * game through the actions given to SetButtonCallbacks, report to analytics and end in Close.
 * Close saves the volumes, resumes music only on the resume path and destroys the menu. Start
 * changes the UI camera's touch settings and moves the menu onto the camera's event layer, and
 * OnDestroy restores those camera settings.
 */
using System;
using UnityEngine;
using System.Linq;
using ZENLALIA;
using ZENLALIA.Flow;

public class inGameMenu : GraphicLayer
{
	SoundManager soundManager { get { return SoundManager.instance; } }
	private float prevSndValue, currSndValue;
	
	
	private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
	private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";
	
	public AudioClip SND_ID_ANSWER_RIGHT; //is played when the sliders are moved and volume is changed.

	public GameObject confirmationPanel;
	public UILabel confirmationPanelLabel;
	
	private bool cameraMultiTargetEnabled;
	private bool cameraMultiTouchEnabled;
	private UICamera currentCamera;
	private bool resumed;
	
	public UISlider musicSlider;
	public UISlider soundSlider;
	
	private string m_gameID;
	private bool m_showingInstructions;
	public Collider2D back1;
	public Collider2D back2;
	//Instructions panel
	public UIPanel instructionsPanel;
	public UISprite instructionBG;
	public UISprite instructionsFrame;
	public UILabel instructionsTitleLbl;
	public UILabel instructionsLbl;

    public GameObject solidBG;
	//Cross check callbacks. Check defaultInGameButtonsEvents.cs calback methods
    Action CBresumeGameFromManualPause;
    Action CBdoExitGame;
    Action CBprepareRestartGame;


	void Start ()
	{
		// The camera's own touch settings are saved here so OnDestroy can restore them.
		currentCamera = UICamera.mainCamera.GetComponent<UICamera>();
		cameraMultiTargetEnabled = currentCamera.multiTargetTouches;
		cameraMultiTouchEnabled = currentCamera.allowMultiTouch;
		currentCamera.multiTargetTouches = true;
		currentCamera.allowMultiTouch = false;

		
		currSndValue = soundManager.GetMasterSFXvol();
		prevSndValue = currSndValue;
		
		musicSlider.value = soundManager.GetMasterBGvol();
		soundSlider.value = currSndValue;
		
		confirmationPanel.SetActive(false);

		
		//establecemos el layer a aquel visto por el la camara que lo ve.
		//su variable layer es la del mask que recibe las queries (lo es para soportar otra mechanica, no es accidental.)
		int layer = 1;
		int i = 0;
		// Walks bits 0 to 23 of the event mask and puts the menu on the lowest set bit. For
		// example, a mask of 512 stops at i = 9, giving layer 9. If no bit in that range is set,
		// the layer is left unchanged.
		while (layer < (1<<24)) {
			if((layer & currentCamera.singleEventReceiverMask.value) > 0){
				
				NGUITools.SetLayer(gameObject, i);
				break;
			}
			layer *= 2; //pequeña ñapa para pasar de tener el layer en binario [10000] a tenerlo en [01000] y no pillar lo mismo para la matemática.
			++i;
			
		}
		back1.gameObject.layer = gameObject.layer - 1;
		back2.gameObject.layer = gameObject.layer - 1;
		
		Ready();
	}
	
	void OnDestroy ()
	{
		currentCamera.multiTargetTouches = cameraMultiTargetEnabled;
		currentCamera.allowMultiTouch = cameraMultiTouchEnabled;
		
		base.OnDestroy();
	}

    #region InstructionsMethods

    public void ShowInstructions(){
        m_showingInstructions = true;
        // Uses the game ID stored by SetupWithGame, so SetupWithGame must be called first.
        SetInstructionsText(m_gameID);
        SetInstructionsTitle(m_gameID);
        RepositionInstructions();
        solidBG.gameObject.SetActive(false);
        instructionsPanel.gameObject.SetActive(true);
    }

    private void SetInstructionsText(string _gameID) {
        string instructionsText = GetInstructionsText(_gameID);
        int initialInstructionsLblHeight = instructionsLbl.height;
        instructionsLbl.text = instructionsText;
        int heightDiff = instructionsLbl.height - initialInstructionsLblHeight;
        // The frame and background only ever grow. A shorter text leaves them at their larger
        // size.
        if (heightDiff > 0){
            instructionsFrame.height += heightDiff;
            instructionBG.height += heightDiff;
        }
    }

    private void SetInstructionsTitle(string _gameID){
        string instructionsTitle = GetInstructionsTitle(_gameID);
        instructionsTitleLbl.text = instructionsTitle;
    }

    private void RepositionInstructions() {
        float newPos = instructionsFrame.height*0.5f;
        Vector3 position = transform.localPosition;
        position.y += newPos;
        transform.localPosition = position;
    }

    private string GetInstructionsText(string _gameID) {
        string lumText = SprocketSpeechProvider.GetInstructions(_gameID).Trim();
        // Splits the text at every period, trims each piece and puts its period back. When there
        // is more than one sentence, they are numbered: "Tap. Avoid red." becomes "1. Tap." and
        // "2. Avoid red.", separated by a blank line.
        var list = lumText.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(item => item.Trim() + ".");
        int cnt = 0;
        if (list.Count > 1)
            list = list.ConvertAll(item => string.Format("{0}. {1}", ++cnt, item));

        return string.Join("\n\n",list.ToArray());
    }
    private string GetInstructionsTitle(string _gameID) {
        string gameName = TextManager.Translate(string.Format("name_{0}",_gameID)); 
        String instructionsTitle = string.Format(TextManager.Translate("msg_HowToPlay"),gameName);
        return instructionsTitle;
    }
    #endregion


	#region Button events
	private bool circleFound;
	void LateUpdate ()
	{	
		circleFound = false;
		// A touch that ended on an object with a CircleCollider2D counts as the end of a slider
		// drag. The touch list is cleared after each check.
		if (UICamera.lastTouchObjects.Count > 0)
		{
			foreach (GameObject go in UICamera.lastTouchObjects[0]) {
				CircleCollider2D circle = go.GetComponent<CircleCollider2D>();
				if (circle != null) //Ñapa para detectar si el drag ha acabado. No conseguimos encontrar un evento mejor (UI(camera) no utiliza OnDragEnd para tracking de prev_curr. Más que nada porque se suele utilizar para esto).
				{
					SlidersDragEnded();	
					circleFound = true;
					break;
				}
			}
			UICamera.lastTouchObjects.Clear();
		}
		// As a fallback, if fingers were down last frame, none are down now and the sound value
		// has moved, the drag is treated as ended.
		if (!circleFound) {
			if(deltaTouches && Input.touches.Length == 0 && currSndValue != prevSndValue)
				SlidersDragEnded();
		}
		deltaTouches = Input.touches.Length > 0;
	}
	
	public override void OnKeyBack ()
	{
		// Back cancels the exit confirmation if it is open, and otherwise resumes the game.
		if(confirmationPanel.activeSelf)
			BtnAskPressedCancel(null);
		else
			BtnPressedResume(null);
	}
	
	public override void OnKeyMenu ()
	{
		BtnPressedResume(null);
	}
	
	public void BtnPressedExit(GameObject btn) {
		soundManager.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
		confirmationPanel.SetActive(true);
		confirmationPanelLabel.text = TextManager.Translate("msgConfirmExit");

		ZENLALIAAnalytics.instance.ConfirmExitGame(m_gameID,m_showingInstructions);
	}
	
	public void BtnPressedRestart(GameObject btn) {
		soundManager.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
		
		soundManager.StopLoops();
		soundManager.StopBGmusic();
		ZENLALIAAnalytics.instance.RestartGame(m_gameID,m_showingInstructions);
		// The callbacks are invoked without a null check, so SetButtonCallbacks must run before
		// any button is pressed.
		CBprepareRestartGame();
		resumed = false;
		Close();
	}
	public void BtnPressedResume(GameObject btn) {
		soundManager.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
		CBresumeGameFromManualPause();
		resumed = true;
		ZENLALIAAnalytics.instance.ResumeGame(m_showingInstructions);
	
		Close();
	}
	
	public void BtnAskPressedExit(GameObject btn) {
		soundManager.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
	
		CBdoExitGame();
		resumed = false;
		ZENLALIAAnalytics.instance.ConfirmExitGameResults(m_gameID,true,m_showingInstructions);
		ZENLALIAAnalytics.instance.ExitGame(m_gameID,m_showingInstructions);
		Close();
	}

	public void BtnAskPressedCancel(GameObject btn) {
		soundManager.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
		confirmationPanel.SetActive(false);
		
		ZENLALIAAnalytics.instance.ConfirmExitGameResults(m_gameID,false,m_showingInstructions);
	}
	
	public void OnMusicVolumeChanged() {
		soundManager.SetMasterBGvolTmp(musicSlider.value);
	}
	
	public void OnSoundVolumeChanged() {	
		currSndValue = soundSlider.value;
		soundManager.SetMasterSFXvolTmp(soundSlider.value);
	}
	bool deltaTouches;
	public void SlidersDragEnded() {
		// The sample sound plays only when the sound volume has changed since it last played, so
		// repeated calls after one drag play it once.
		if (currSndValue != prevSndValue) {
			soundManager.PlaySoundOnce(SND_ID_ANSWER_RIGHT);
			prevSndValue = currSndValue;
		}
	}
	#endregion
	
	public void SetupWithGame(string _gameID)
	{
		m_gameID = _gameID;
		soundManager.PauseBGmusic();
	}
	
	
	void Close ()
	{
		// Volumes are saved on every close path, including restart and exit.
		soundManager.SaveNewVolumes();
		if (resumed) {
			soundManager.ResumeBGmusic();	
		}
		// The shared last-touch list is cleared so later screens do not see this menu's touches.
		UICamera.lastTouchObjects.Clear();
		Destroy(gameObject);
	}

	public void SetButtonCallbacks(Action CBresumeGameFromManualPause, Action CBdoExitGame, Action CBprepareRestartGame)
	{
		this.CBresumeGameFromManualPause = CBresumeGameFromManualPause;
		this.CBdoExitGame = CBdoExitGame;
		this.CBprepareRestartGame = CBprepareRestartGame;
	}
}
