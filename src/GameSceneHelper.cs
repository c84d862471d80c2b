/*
 * Shows in-game messages and overlays as NGUI children of the game scene: time-out and
 * wrong-answer messages through GameSceneUtils, the insane-round layer, the opening countdown, the
 * moves-over sequence and the in-game menu. The scene field and the game id from Setup must be set
 * before the methods that use them.
 */
using System;

using UnityEngine;
using ZENLALIA;
using ValleRia.Actions;
using ZENLALIA.Flow;

public class GameSceneHelper : MonoBehaviour
{	
	[HideInInspector]
	public GameScene scene;


	/// <summary>
	/// Cached by GetTopUI after the first successful lookup.
	/// </summary>
	private TopUI topUI = null;
	public UILabel gameObscuredLabel;
	public GameObject timeOverWatch;
	public GameObject movesOver;
	public GameObject wrongAnswer;
	public GameObject initialCountDown;
	public GameObject insaneMessage;

	public inGameMenu inGameMenuPrefab = null;
	public GameObject descriptionScenePrefab = null;
	
	//sounds
	public AudioClip SND_ID_TIMER_TICKING;
	public AudioClip SND_ID_TIME_IS_UP;
	public AudioClip SND_ID_INSANE_ROUND_STARTS;
	public AudioClip SND_ID_ANSWER_RIGHT;
	public AudioClip SND_ID_ANSWER_WRONG;
	public AudioClip SND_ID_GAME_START;

    /// <summary>
    /// Set by Setup and read by ShowCountdown for the countdown and its theme.
    /// </summary>
    private string m_gameID;
	
	public void Setup(string _gameID) {
        m_gameID = _gameID;
	}

	public void CloseDescriptionScene()
	{
	}
	
	public TopUI GetTopUI(){
		try {
			// Searches all children of the root object; if none is found the field stays null and
			// the search repeats on the next call.
			if (topUI == null){
				topUI = transform.root.gameObject.GetComponentInChildren<TopUI>();
			}
		} catch (Exception ex) {
			ValleRia.Logging.Logger.Error("Error trying to retrieve the TopUI component: " + ex, null);
		}

		return topUI;
	}

	public void ShowTimeOut(Action _callback)
	{
		ShowGameOverMsg(timeOverWatch, _callback);
	}
	
	public void ShowMovesOver(Action _callback)
	{
		// Runs in order: a one-second wait, then the loading background, then the callback.
		new SequencialCompositeAction(new IAction[]
		{
			ActionFactory.CreateDelay(TimeSpan.FromSeconds(1)),
			ActionFactory.CreateShowLoadingBG(),
			new DelegateAction(_callback)
		}).Execute();
	}
	
	public void ShowInsaneWrongAnswer(Action _callback)
	{
		ShowGameOverMsg(wrongAnswer, _callback);
	}
	
	private void ShowGameOverMsg(GameObject _msg, Action _callback)
	{
		GameSceneUtils.ShowGameOverMsg(scene.gameObject, _msg, _callback);
	}
	
	public void ShowInsaneRoundMessage(Action callback)
	{
		GameObject go = NGUITools.AddChild(scene.gameObject, insaneMessage.gameObject);
		InsaneLayer layer = go.GetComponent<InsaneLayer>();
		// The InsaneLayer on the new instance is given the callback to invoke.
		layer.callback = callback;
	}
	
	public void ShowCountdown(Action _callback)
	{
		// Loading gears are cleared before the countdown is added on top of the scene.
		scene.ClearLoadingGears();
		
		GameObject obj = NGUITools.AddChild(scene.gameObject, initialCountDown);
		InitialCountDown countdown = obj.GetComponent<InitialCountDown>();
		countdown.StartCountdown(m_gameID, InitialCountdownDur, MinigameInfo.GetTheme(m_gameID), _callback);
		
	}

	private TimeSpan InitialCountdownDur
	{
		get
		{
			int initialCountdown = 3;
			return (TimeSpan.FromSeconds(initialCountdown));
		}
	}
	
	public inGameMenu ShowInGameMenu() 
	{
		GameObject inGameMenuPrefabGo = inGameMenuPrefab.gameObject;
		// The menu is parented to this helper's own object, not to scene.
		return NGUITools.AddChild(gameObject, inGameMenuPrefabGo).GetComponent<inGameMenu>();
	}
}
