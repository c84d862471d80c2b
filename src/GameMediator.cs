/*
 * Sits between a MiniGame model and its GameScene view, and turns every event it receives into a
 * direct call on the other side. Events that carry game state go to scene calls: setup, time,
 * level, score, stars, moves, bonuses, level and round outcomes, game over and perk effects.
 * Events about what the scene has finished or been asked to do go to MiniGame calls: countdown,
 * end animations, interruptions, restart, abort and perk notifications. A cheat menu hears the
 * game and sends simulated answers and policy requests back through the mediator. Scene readiness,
 * completion and abort leave as events from the mediator's own dispatcher.
 */
using ZENLALIA.ModelLiaison.Events;
using ZENLALIA.Events;
using ValleRia.Logging;
using ZENLALIA.Model.Events;
using ValleRia.Application;
using ZENLALIA.Perks;
using ZENLALIA.Perks.Display;
using ValleRia.Events;
using ZENLALIA.Mediator.Events;
using System;
using ZENLALIA;

public class GameMediator : EventDispatcher, IEventReceiver
{
	private MiniGame m_game;
	private GameScene m_scene;
	/// <summary>
	/// Cheat menu built for this mediator and wired both ways. The game notifies the menu, and the
	/// menu notifies the mediator, so its requests arrive in notify.
	/// </summary>
	private IEventTwoWayComm m_ingameMenu;

	public GameMediator (MiniGame _game, GameScene _scene)
	{
		m_game = _game;
		m_scene = _scene;

		m_game.AddListener (this);
		m_scene.AddListener (this);
		// Perk effect events come from a service looked up by type, not from the game, and Destroy
		// removes the subscription through the same lookup.
		ServicesByType.GetService<IPerkEffectExecutionHelper>().AddListener (this);

		// The scene's AnswerIsGradual flag is passed to the factory when the menu is built.
		m_ingameMenu = InGameCheatFactory.Create(m_scene.AnswerIsGradual);
		m_game.AddListener(m_ingameMenu);
		m_ingameMenu.AddListener(this);
	}

	/// <summary>
	/// Unsubscribes from the game and the scene and destroys the scene. It then detaches the cheat
	/// menu from the game and itself from the perk service, and destroys the game last, after every
	/// listener link to the scene is gone.
	/// </summary>
	public void Destroy ()
	{
		Logger.Debug ("GameMediator [" + m_game.GameID + "] Destroy() called.");
		m_game.RemoveListener (this);

		m_scene.RemoveListener (this);
		m_scene.DestroyScene ();

		m_game.RemoveListener(m_ingameMenu);
		ServicesByType.GetService<IPerkEffectExecutionHelper>().RemoveListener (this);

		m_game.Destroy ();
	}

	public void InitializeGame ()
	{
		m_game.Initialize ();
	}

	public void StartGame ()
	{
		m_game.StartGame ();
	}

	// UNRELATED TO GAME LOGIC
	void InitializeScene(Setup _setup) {
		// The scene is initialized from the Setup before SceneReadyToPlay goes out, so listeners
		// of that event find the scene already configured.
		m_scene.Initialize(_setup.GameID, _setup.MaxStars, _setup.TypeOfStar, _setup.IsTimed);
		DispatchEvent(new SceneReadyToPlay());
	}
	
	void UpdateRemainingTime (ZENLALIA.ModelLiaison.Events.UpdateTime _event)
	{
		m_scene.UpdateTime (_event.RemainingTime);
	}

	void PrepareSceneForGame ()
	{
		m_scene.PrepareForGame ();
	}

	void Show321Countdown ()
	{
		m_scene.Show321Countdown ();
	}

	void HandleModelReadyToStart ()
	{
		m_scene.StartGame ();
	}

	void UpdateUI (UpdateLevel _event)
    {
        m_scene.UpdateUI(_event.Params);
    }
	
	void UpdateScoreView (UpdateScore _event)
	{
		m_scene.ShowNewScore (_event.Score);
	}

	void UpdateStarView (UpdateStars _event)
	{
        m_scene.UpdateStars(_event.StarProgress);
	}

	void UpdateMovesView (UpdateMoves _event)
	{
		m_scene.UpdateMoves (_event.CurrentMove, _event.MaxMoves);
	}


	// Level states
	void HandleLevelWon ()
	{
		m_scene.ShowLevelWonWhenReady ();
	}

	void HandleLevelLost()
	{
		m_scene.ShowLevelLostWhenReady ();
	}

	void HandleLevelSkipped ()
	{
		m_scene.ShowLevelSkippedWhenReady ();
	}
	
	// Round states

	void StartInsaneRound ()
	{
		m_scene.EnableInsaneRound ();
	}

	void HandleTimeIsUp ()
	{
		m_scene.ShowTimeIsUp ();
	}
	
	void HandleMovesAreOver ()
	{
		m_scene.ShowMovesAreOver ();
	}

	void HandleInsaneWrongAnswer ()
	{
		m_scene.ShowInsaneWrongAnswer ();
	}

	// Restart

	void Restart()
	{
		m_scene.Restart();
	}

	void ShowPlayerBonus (ShowAwardedBonus _event)
	{
		m_scene.ShowBonus (_event.BonusObj);
	}
	
	void ShowCustomPlayerBonus (ShowCustomBonus _event)
	{
		m_scene.ShowBonus (_event.BonusObj);
	}

	// Sending to core
	void HandleMinigameComplete (MinigameComplete _event)
	{
		// The model's results go out wrapped in GameCompleted to the mediator's own listeners
		// rather than to the scene.
		DispatchEvent (new GameCompleted (_event.Results));
	}

	void HandleGameOverEvent (GameOverEvent _event)
	{
		// Reasons other than these three are ignored without logging. TimeIsUp reaches
		// ShowTimeIsUp here and also through ModelEvent.Type.TimeIsUp in HandleSimpleModelEvent.
		switch (_event.Reason)
		{
		case ZENLALIA.GameOverReason.TimeIsUp: HandleTimeIsUp (); break;
		case ZENLALIA.GameOverReason.MovesAreOver: HandleMovesAreOver (); break;
		case ZENLALIA.GameOverReason.InsaneWrongAnswer: HandleInsaneWrongAnswer (); break;
		}
	}

	void HandlePerkExecution (PerkExecutionEvent _event)
	{
		m_scene.ShowAppliedPerk(_event);
	}
	
	// - - - STUFF - - -
	void HandleSimpleModelEvent (ModelEvent _event)
	{
		// An unknown ID here is only logged as a notice, while an unknown ID in
		// HandleSimpleSceneEvent is logged as an error.
		switch (_event.EventID)
		{
		case ModelEvent.Type.PrepareForGame: PrepareSceneForGame(); break;
		case ModelEvent.Type.ShowIntroCountdown: Show321Countdown(); break;
		case ModelEvent.Type.StartGame: HandleModelReadyToStart(); break;
		case ModelEvent.Type.LevelWon: HandleLevelWon(); break;
		case ModelEvent.Type.LevelLost: HandleLevelLost(); break;
		case ModelEvent.Type.LevelSkipped: HandleLevelSkipped(); break;
		case ModelEvent.Type.EnableInsaneRound: StartInsaneRound(); break;
		case ModelEvent.Type.TimeIsUp: HandleTimeIsUp(); break;
		case ModelEvent.Type.Restart: Restart(); break;
		default: Logger.Notice(" Unknown SimpleModelEvent ID: " + _event.EventID); break;
		}
	}

	void Handle321CountdownOver ()
	{
		m_game.Handle321CountDownOver ();
	}

	void HandleEndLevelAnimsOver ()
	{
		m_game.MoveToNextLevel ();
	}

	void HandleEndSessionAnimsOver ()
	{
		m_game.FinishSession ();
	}

	void HandleGameInterruption (SceneEvent.Type _type)
	{
		m_game.HandleGameInterruption(_type);
	}

	void HandleGameInterruptionOver()
	{
		m_game.HandleGameInterruptionOver();
	}

	void RequestRestart()
	{
		m_game.Restart();
	}

	void RequestAbort()
	{
		// The game is aborted before AbortGame is dispatched, so listeners of that event see a
		// game that has already stopped.
		m_game.AbortGame();
		DispatchEvent(new AbortGame());
	}

	void HandleSimpleSceneEvent (SceneEvent _event)
	{
		switch(_event.EventID)
		{
		case SceneEvent.Type.CountdownOver: Handle321CountdownOver(); break;
		case SceneEvent.Type.EndLevelAnimsOver: HandleEndLevelAnimsOver(); break;
		case SceneEvent.Type.EndSessionAnimsOver: HandleEndSessionAnimsOver(); break;
		// Both interruption kinds share one handler, which passes the ID along so the game can
		// tell a user interruption from the other kind.
		case SceneEvent.Type.GameInterrupted: case SceneEvent.Type.GameInterruptedByUser: HandleGameInterruption(_event.EventID); break;
		case SceneEvent.Type.GameInterruptionOver: HandleGameInterruptionOver(); break;
		case SceneEvent.Type.RequestRestart: RequestRestart(); break;
		case SceneEvent.Type.AbortGame: RequestAbort(); break;
		default: Logger.Error(" Unknown SimpleSceneEvent ID: " + _event.EventID); break;
		}
	}

	void HandlePerkNotificationShown(PerkNotificationShown _event)
	{
		m_game.HandlePerkNotificationShown(_event.Notification);
	}

	void HandlePerkNotificationRemoved(PerkNotificationRemoved _event)
	{
		m_game.HandlePerkNotificationRemoved(_event.Notification);
	}

	// - - - CHEATS - - -
	void HandleCorrectAnswerRequest ()
	{
		m_scene.SimulateCorrectAnswer();
	}

	void HandleWrongAnswerRequest ()
	{
		m_scene.SimulateWrongAnswer();
	}

	void HandlePartialCorrectAnswerRequest()
	{
		m_scene.SimulatePartialCorrectAnswer ();
	}

	void HandleTimeExtentionRequest (TimeSpan _time)
	{
		// The cheat's extra time becomes an AddTimeRequest on the game's policy request path, and
		// its boolean result is dropped.
		m_game.HandleRequest(ZENLALIA.PolicyRelatedRequestFactory.GetAddTime (_time));
	}

	void HandleTimeCompleteRequest ()
	{
		m_game.HandleRequest(ZENLALIA.PolicyRelatedRequestFactory.GetFinishTime ());
	}

	void HandleInsaneRoundPolicyChangeRequest (ZENLALIA.InsaneActivationPolicyType _policy)
	{
		m_game.HandleInsaneActivationPolicyChangeRequest(_policy);
	}

    // IEventReceiver

    protected virtual void HandleCustomEvent(Event _event)
    {
        // Derived mediators override this for event types that notify does not recognise. The base
        // version only logs an error.
        Logger.Error("Non-generic event cannot be handled by GameMediator. Custom mediator needs to handle this:" + _event.type);
    }

	/// <summary>
	/// Routes on the event's type string. Each as cast relies on that string being used only by its
	/// matching class; otherwise the handler receives null. The strings are all distinct, so the
	/// order of the checks has no effect, and anything unmatched falls through to
	/// HandleCustomEvent.
	/// </summary>
	public void notify(Event _event)
	{
		if (_event.type == "Setup")
		{
			InitializeScene(_event as Setup);
		}
		else if (_event.type == "UpdateTime")
		{
			UpdateRemainingTime (_event as ZENLALIA.ModelLiaison.Events.UpdateTime);
		}
		else if (_event.type == "UpdateLevel")
		{
			UpdateUI (_event as UpdateLevel);
		}
		else if (_event.type == "UpdateScore")
		{
			UpdateScoreView(_event as UpdateScore);
		}
		else if (_event.type == "UpdateStars")
		{
			UpdateStarView (_event as UpdateStars);
		}
		else if (_event.type == "UpdateMoves")
		{
			UpdateMovesView (_event as UpdateMoves);
		}
		else if (_event.type == "ShowAwardedBonus")
		{
			ShowPlayerBonus (_event as ShowAwardedBonus);
		}
		else if (_event.type == "ShowCustomBonus")
		{
			ShowCustomPlayerBonus (_event as ShowCustomBonus);
		}
		else if (_event.type == "SimpleModelEvent")
		{
			HandleSimpleModelEvent (_event as ModelEvent);
		}
		else if (_event.type == "MinigameComplete")
		{
			HandleMinigameComplete (_event as MinigameComplete);
		}
		else if (_event.type == "GameOver")
		{
			HandleGameOverEvent(_event as GameOverEvent);
		}
		else if (_event.type == "EffectExecution")
		{
			HandlePerkExecution(_event as PerkExecutionEvent);
		}
		else if (_event.type == "SimpleSceneEvent")
		{
			HandleSimpleSceneEvent(_event as SceneEvent);
		}
		else if (_event.type == "PerkNotificationShown")
		{
			HandlePerkNotificationShown(_event as PerkNotificationShown);
		}
		else if (_event.type == "PerkNotificationRemoved")
		{
			HandlePerkNotificationRemoved(_event as PerkNotificationRemoved);
		}
		else if (_event.type == "SimulateCorrectAnswer")
		{
			HandleCorrectAnswerRequest();
		}
		else if (_event.type == "SimulateWrongAnswer")
		{
			HandleWrongAnswerRequest();
		}
		else if (_event.type == "SimulatePartialCorrectAnswer")
		{
			HandlePartialCorrectAnswerRequest();
		}
		else if (_event.type == "SimulateTimeComplete")
		{
			HandleTimeCompleteRequest();
		}
		else if (_event.type == "SimulateTimeExtention")
		{
			SimulateTimeExtention seEvent = _event as SimulateTimeExtention;
			HandleTimeExtentionRequest (seEvent.ExtraTime);
		}
		else if (_event.type == "SimulateChangeInsaneRoundPolicy")
		{
			SimulateChangeInsaneRoundPolicy seEvent = _event as SimulateChangeInsaneRoundPolicy;
			HandleInsaneRoundPolicyChangeRequest(seEvent.Policy);
		}
		else
		{
            HandleCustomEvent(_event);
		}
	}

    protected T GetMinigame<T>() where T : MiniGame
    {
        // Casts the stored game to the subclass a derived mediator expects. A wrong T throws
        // InvalidCastException.
        return (T)m_game;
    }

    protected T GetScene<T>() where T : GameScene
    {
        return (T)m_scene;
    }

	public override string ToString ()
	{
		return string.Format ("[GameMediator Game={0}, Scene={1}, Base={2}]", m_game, m_scene, base.ToString ());
	}


}
