/*
 * Holds the ordered list of minigames in a session and drives the session from the first game to
 * the results. StartSession creates the resource and state helpers and calls NextGame, which moves
 * the index on and either loads the next game's scene or ends the session. Once the scene is
 * ready, a minigame and its mediator are built, and notify turns the mediator's events into
 * session events, completion handling or an abort. Results are shown only after the ranking and
 * resource-update events arrive. SetResultBtnActionFactory must be called before any result or
 * abort action is built.
 */
using System.Collections.Generic;
using Brimenex.Core;			
using Brimenex.Events;			
using System.Linq;
using ValleRia.Core;
using ValleRia.Events;			
using ValleRia.Actions;
using ValleRia.Scenes;
using ZENLALIA.Flow;
using ZENLALIA.Mediator;
using ZENLALIA.Mediator.Events;
using ZENLALIA.Perks;
using ZENLALIA.Events;
using ZENLALIA.Scenes;
using ZENLALIA.Content;
using Brimenex.GameMetrics;
using ValleRia.Logging;

namespace ZENLALIA
{
    public class PlaySession : EventDispatcher, IPlaySession
    {
		public PlaySession(IList<string> _games, SessionConfig _sessionConfig)
		{
			m_games = _games;
			m_sessionConfig = _sessionConfig;
			
			// Setup runs while m_currentIndex is still its default 0, so the difficulty is built
			// from the first game's rank before Reset sets the index to -1.
			Setup();

			m_results = new List<GameResultInfo>();
			m_lastGame = null;
			Reset();
		}
		
		private void Setup()
		{
			SkillRank rank = GetSkillRank(CurrentGame);

			DifficultyConfigFactory factory = GetDifficultyConfigFactory();
			m_difficultyConfig = factory.CreateConfig(m_sessionConfig.DifficultyType, rank);
			m_coreVarProvider = factory.CoreVarProvider;
		}
		
		~PlaySession()
		{
			// Releases the current mediator when the session object is finalized.
			CleanUp();
		}
		
		public void SetResultBtnActionFactory(ZENLALIA.Flow.IResultsButtonActionFactory _factory)
		{
			m_btnActionFactory = _factory;
		}
		
		public void SetMinigames(IList<string> _games)
		{
			// Allowed only before NextGame has run, that is, while the index is -1 after Reset.
			if(m_currentIndex >= 0)
			{
				throw new System.InvalidOperationException("You are not allowed to call IPlaySession.SetMinigames() on a session that is already in progress.");
			}
			m_games = _games;
		}
		
		/// <summary>
		/// Rebuilds the difficulty config and core vars for the current game with the new
		/// difficulty type.
		/// </summary>
		private void SetSessionDifficulty(PlayDifficultyType _difficultyType)
		{
			SkillRank rank = GetSkillRank(CurrentGame);

			DifficultyConfigFactory factory = GetDifficultyConfigFactory();
			// Changing difficulty keeps whatever mode the session had.
			m_sessionConfig = new SessionConfig(_difficultyType, m_sessionConfig.SessionMode);
			m_difficultyConfig = factory.CreateConfig(m_sessionConfig.DifficultyType, rank);
			m_coreVarProvider = factory.CoreVarProvider;
		}

		private DifficultyConfigFactory GetDifficultyConfigFactory()
		{
			return new DifficultyConfigFactory(CurrentGame,ValleRia.Application.ServicesByType.GetService<ISkillRankDifficultyPercentProvider>());
		}
		
        public void Reset()
        {
            // -1 means not started; the first NextGame call raises it to 0, the first game.
            m_currentIndex = -1;
            m_showingFinalResults = false;
            m_results.Clear();
        }
        
		public void Restart()
		{
			// Fades the music, rebuilds the difficulty config, clears the index and results, then
			// starts again from the first game.
			SoundManager.instance.FadeOutBgVol(
				Vars.i.GetFloat("sounds_start_game_maintheme_fadeout"));
			Setup();
			Reset();
			StartSession();
		}
		
		public void Exit()
		{
			SW.Logger.Warning("TODO: Exit the session", null);
		}

		public void StartSession()
		{
			// Perk effects are told that the session started before the session helpers are
			// created.
			EffectExecutor.HandlePlaySessionStart();
			
			m_sessionResourceHelper = new SessionResourceHelper(m_sessionConfig);
			m_sessionState = new SessionState(ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>(), m_sessionResourceHelper.Metrics);

			// A new SessionState is built on each start, so Restart does not carry state over from
			// the previous run.
			NextGame();
		}

		public void NextGame()
		{
			// With 3 games the index goes -1, 0, 1, 2, loading one game each time; the fourth call
			// makes it 3, which is not less than 3, so the session ends.
			m_currentIndex++;


            if(m_currentIndex >= m_games.Count)
			{
				HandleSessionOver();
			}
			else
			{
				PrepareGame();
			}
		}

		public void StartGame()
		{
			ZENLALIAAnalytics.instance.MinigameStarted(this, CurrentProgressStatsProvider);
			
			m_currentMediator.StartGame();
		}

		private void PrepareGame()
		{
			// The one-shot listener is registered before the scene change, so the SceneReady event
			// is not missed. m_lastGame is updated only after the game has been built.
			EventReceiver<SceneReady>.ListenOnce(ZENLALIA.Scenes.Scenes.Instance, 
				(ev)=>{
					StartMiniGame();
					m_lastGame = CurrentGame;
				}
			);

			ZENLALIA.Scenes.Scenes.Instance.GoToScene(CurrentGame, null);
		}

		private void StartMiniGame()
		{
			// Setup runs again so the difficulty matches the rank of the game actually being
			// loaded.
			Setup();
            SkillRank rank = GetSkillRank(CurrentGame);
			InsaneActivationPolicyType insanePolicy = ValleRia.Application.ServicesByType.GetService<IDefaultInsanePolicyProvider>().InsaneActivationPolicy;
			MiniGame miniGame = MinigameFactory.CreateGame(CurrentGame, m_difficultyConfig, m_sessionConfig.SessionMode, m_coreVarProvider, insanePolicy);
			
			GameScene scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as GameScene;
			
			m_minigameResourceHelper = new MinigameResourceHelper(m_sessionConfig, rank);
			m_minigameResourceHelper.AddListener(this);

            // The previous mediator is unsubscribed and destroyed before it is replaced.
            CleanUp();
            m_currentMediator = GameMediatorFactory.Create(miniGame, scene);
            m_currentMediator.AddListener(this);
            
			m_currentMediator.InitializeGame();

			// This is not ideal: A service shouldn't need to be reset
			ValleRia.Application.ServicesByType.GetService<GameplayEvaluator>().Reset(miniGame);
			// Dispatched only after the mediator has initialized the game and the evaluator has
			// been reset.
			DispatchEvent(new PlaySessionMiniGameStarted(this, CurrentGame));        
		}

		private void CleanUp()
		{
			Logger.Debug("PlaySession CleanUp() called");
			
			if(m_currentMediator != null)
			{
				m_currentMediator.RemoveListener(this);
				m_currentMediator.Destroy();
			}
		}

		private void HandleSessionOver()
		{
            // m_results grows only in the composite path, so a single-game session always takes
            // the second branch.
            if(m_results.Count > 1)
            {
                 HandleCompositeSessionOver();
            }
            else
            {
                HandleSingleSessionOver();
            }

            CleanUp();
		}

        private void HandleCompositeSessionOver()
        {
			ZENLALIAAnalytics.instance.ContinueAfterCompletedCompositeSession(m_sessionConfig.SessionMode);
			
            // The listener is registered before the update that fires its event. Rankings are
            // requested for each stored result, and the results are shown on a cloned state.
            EventReceiver<CompositeResourcesUpdated>.ListenOnce(m_sessionResourceHelper,
                (_event) => {
                    foreach(GameResultInfo result in m_results)
                    {
                        RequestMinigameRanking(result.gameId);
                    }
                    
                    // A snapshot, so later changes to the live state do not alter the results that
                    // are shown.
                    SessionState finalSessionState = m_sessionState.Clone();					
                    ShowCompositeResults(m_results, _event.StateChange, CurrentProgressStatsProvider, finalSessionState, this);
                    DispatchEvent(new PlaySessionCompleted(this));
                    
					ZENLALIAAnalytics.instance.CompositeSessionCompleted(m_results, CurrentProgressStatsProvider, this);
                }
           );
           
           m_sessionResourceHelper.UpdateStateWithSessionResults(m_results);
        }

        private void HandleSingleSessionOver()
        {

        }
		
		public string CurrentGame
		{
			get
			{ 
				// Null before the session starts (index -1) and after it passes the last game.
				if(m_currentIndex >= 0 && m_currentIndex < m_games.Count)
				{
					return m_games[m_currentIndex];
				}
				return null;
			}
		}

		public string UpcomingGame
		{
			get
			{
				// At index -1 this gives the first game. With 3 games, index 1 gives games[2] and
				// index 2 gives null.
				if(m_currentIndex < m_games.Count - 1)
				{
					return m_games[m_currentIndex + 1];
				}
				return null;
			}
		}
        public string CurrentlyActiveOrUpcomingGame
        {
            get
            {
                // With an index of -1 in NotStarted this reads index 0; in Complete the index is
                // capped at the last game.
                int index = 0;
                switch (CurrentState)
                {
                    case PlaySessionState.NotStarted:
                        index = m_currentIndex + 1;
                        break;
                    case PlaySessionState.Ongoing:
                        index = m_currentIndex;
                        break;
                    case PlaySessionState.Complete:
                        // In Complete the index may equal the count, as in the 3-games example
                        // reaching 3; Min caps it at 2.
                        index = System.Math.Min(m_currentIndex, m_games.Count - 1); 
                        break;
                }
				
                return m_games[index];
            }
        }
		

        public int CurrentGameIndex
		{
			get { return m_currentIndex; }
		}
        public int CurrentlyActiveOrUpcomingIndex
		{
            // IndexOf returns the first match, so a game listed twice always maps to its first
            // position.
            get { return m_games.IndexOf(CurrentlyActiveOrUpcomingGame); }
		}

		private string LastGamePlayed
		{
			get { return m_lastGame; }
		}
		
		private bool ShouldShowInstructions
		{
			get
			{
				// True whenever the current game differs from the one whose scene last became
				// ready.
				return CurrentGame != LastGamePlayed;
			}
		}

		public IList<string> AllGames
		{
			get { return m_games; }
		}
		
		private void ShowSingleResults(GameResultInfo _results, IProgressStatsProvider _statsProvider, SessionState _sessionState, IPlaySessionInfoProvider _sessionInfo)
		{
            // Marks the session as finished only for one-game sessions. Results between games in a
            // composite session leave the state Ongoing.
            if(_sessionInfo.AllGames.Count == 1)
            {
			    m_showingFinalResults = true;
            }
			
			string sceneName = "FreePlayResultsScene";
			
			// Opens the results scene first. The button actions and results are applied only when
			// the scene-ready trigger for that scene fires.
			IAction showResultsScene = StandardActionFactory.CreateSequentialComposite(
				ZENLALIA.Flow.ActionFactory.CreateOpenScene(sceneName),
				StandardActionFactory.CreateTriggeredAction(
					StandardActionFactory.CreateSequentialComposite(
						ZENLALIA.Flow.ActionFactory.CreateSetSceneActions(m_btnActionFactory.CreateBackBtnAction(), m_btnActionFactory.CreateForwardBtnAction()),
						ZENLALIA.Flow.ActionFactory.CreateSetFwdButtonAttributesAction(m_btnActionFactory.CreateForwardBtnAttributesAction()),
						ZENLALIA.Flow.ActionFactory.CreateShowSingleResults(_results, _statsProvider, _sessionState, _sessionInfo)),
					ZENLALIA.Flow.TriggerFactory.CreateSceneReady(sceneName)
				)
			);
			ZENLALIA.Flow.Flow.Instance.RunAction(showResultsScene);
		}

		private void ShowCompositeResults(IList<GameResultInfo> _compositeResults, SessionStateChange _stateChange, IProgressStatsProvider _statsProvider, SessionState _sessionState, IPlaySessionInfoProvider _sessionInfo)
		{
			// Composite results are always final, so CurrentState reports Complete from here on.
			m_showingFinalResults = true;
			
			string sceneName = "ChallengeResultsScene";
			
			IAction showResultsScene = StandardActionFactory.CreateSequentialComposite(
				SprocketActionFactory.GetBeforeCompositeResults(),
				ZENLALIA.Flow.ActionFactory.CreateShowLoadingGears(),
				ZENLALIA.Flow.ActionFactory.CreateOpenScene(sceneName),
				StandardActionFactory.CreateTriggeredAction(
					StandardActionFactory.CreateSequentialComposite(
						ZENLALIA.Flow.ActionFactory.CreateSetSceneActions(null, m_btnActionFactory.CreateFinalButtonAction()),
						ZENLALIA.Flow.ActionFactory.CreateSetFwdButtonAttributesAction(m_btnActionFactory.CreateFinalButtonAttrAction()),
						ZENLALIA.Flow.ActionFactory.CreateShowCompositeResults(_compositeResults, _stateChange, _statsProvider, _sessionState, _sessionInfo),
						ZENLALIA.Flow.ActionFactory.CreateHideLoadingGears(),
						SprocketActionFactory.GetAfterCompositeResults(_compositeResults, this, CurrentProgressStatsProvider, m_sessionState, m_sessionConfig.SessionMode)
					),
					ZENLALIA.Flow.TriggerFactory.CreateSceneReady(sceneName)
				)
			);
			ZENLALIA.Flow.Flow.Instance.RunAction(showResultsScene);
		}

        private void HandleMinigameComplete(GameResultInfo _results)
        {

            // Chooses by the number of games in the list, not by how many results have been
            // stored.
            if(m_games.Count == 1)
            {
                HandleMinigameCompleteInSingleSession(_results);
            }
            else
            {
                HandleMinigameCompleteInCompositeSession(_results);
            }
        }

        private void HandleMinigameCompleteInSingleSession(GameResultInfo _results)
        {
            IPerkEffectExecutionHelper effectExecutor = ValleRia.Application.ServicesByType.GetService<IPerkEffectExecutionHelper>();
            effectExecutor.ForceApplyRandomUseForEndGameEffects(_results.mode);

			// Read before the resources update, so the ranking step receives the best score from
			// before this game.
			float previousBestScore = ZENLALIAMetrics.Instance.GetBestScore(_results.gameId);
            EventReceiver<MinigameResourcesUpdated>.ListenOnce(m_minigameResourceHelper,
                (_event) => {
                    HandleMinigameResourcesUpdated(_results, previousBestScore, this);
                }
            );

            // The listener is registered before the update. HandleSessionOver then runs
            // immediately; with no stored results it only cleans up the mediator, while the
            // results screen follows later from the callbacks.
            m_minigameResourceHelper.UpdateStateWithMinigameResults(_results);

            HandleSessionOver();
        }
		
		private void HandleMinigameResourcesUpdated(GameResultInfo _results, float _previousBestScore, IPlaySessionInfoProvider _session)
		{
            // Waits for the rankings before it swaps in the live metrics, clones the state, grants
            // free energy, shows results, logs analytics and then dispatches the
            // minigame-completed and session-completed events in that order.
            EventReceiver<RankingsReceived>.ListenOnce(Luminus.Instance.LeaderboardsMgr,
				(_event) => {
					m_sessionState.ReplaceMetricsProvider(Luminus.Instance.GameMetricsMgr);
					
					SessionState state = m_sessionState.Clone();
					EffectExecutor.GiveFreeEnergy(new List<GameResultInfo>(){_results}, m_sessionConfig.SessionMode, new BasicMetrics(state.Metrics));
					ShowSingleResults(_results, CurrentProgressStatsProvider, state, this);
					ZENLALIAAnalytics.instance.MinigameCompleted(_results, CurrentProgressStatsProvider, _session);
					DispatchEvent(new PlaySessionMiniGameCompleted(this, _results));
					
					DispatchEvent(new ZENLALIA.Events.PlaySessionCompleted(this));
				}
			);

			RequestMinigameRanking(_results.gameId, _results.score);
		}

        private void HandleMinigameCompleteInCompositeSession(GameResultInfo _results)
        {
            m_results.Add(_results);
            // A dry run updates a provisional copy of the stats, which
            // CurrentProgressStatsProvider returns until the session is complete.
            m_sessionResourceHelper.DryRunUpdateWithMinigameResults(PlayModeConfig, _results);

            EventReceiver<RankingsReceived>.ListenOnce(Luminus.Instance.LeaderboardsMgr,
                (_event) => {
                    SessionState state = m_sessionState.Clone();
					EffectExecutor.GiveFreeEnergy(new List<GameResultInfo>(){_results}, m_sessionConfig.SessionMode, new BasicMetrics(state.Metrics));
                    ShowSingleResults(_results, CurrentProgressStatsProvider, state, this);
                    // Runs after the intermediate results are shown, so the dry-run indices move
                    // forward for the next game.
                    m_sessionResourceHelper.UpdateDryRunIndices(_results, m_sessionState);
					ZENLALIAAnalytics.instance.MinigameCompleted(_results, CurrentProgressStatsProvider, this);
                }
            );

            RequestMinigameRanking(_results.gameId, _results.score);
        }

        private void HandleMinigameAbort()
        {
            // The mediator is removed before the abort button action runs.
            CleanUp();
            ZENLALIA.Flow.Flow.Instance.RunAction(m_btnActionFactory.CreateAbortBtnAction());
        }

		private void RequestMinigameRanking(string _gameID, float _score)
		{
            ZENLALIASocialUtils.RequestMinigameRanking(_gameID, _score);
		}
		
		private void RequestMinigameRanking(string _gameID)
		{
            ZENLALIASocialUtils.RequestMinigameRanking(_gameID);
		}

		#region PROPERTIES		
		public PlaySessionState CurrentState
		{
			get
			{
				// Example with 3 games: -1 is NotStarted, 0 to 2 is Ongoing unless final results
				// are showing, and 3 is Complete.
				if(m_currentIndex == -1)
				{
					return PlaySessionState.NotStarted;
				}
				if(m_currentIndex >= m_games.Count || m_showingFinalResults)
				{
					return PlaySessionState.Complete;
				}
				return PlaySessionState.Ongoing;
			}
		}
		
		public bool IsAtLastGame
		{
			get{ return CurrentGameIndex == AllGames.Count - 1 ; }
		}
		
		public PlaySessionType SessionType
		{
			get
			{
				if(m_games.Count > 1)
				{
					return PlaySessionType.Composite;
				}
				return PlaySessionType.Single;
			}
		}	
		
		public PlayDifficultyType DifficultyType
		{
			get{ return m_sessionConfig.DifficultyType; }
			set
			{
				SetSessionDifficulty(value);
			}
		}
		
		public CompletePlayModeConfig PlayModeConfig
		{
			get
			{ 
				// A new object is built on every read from the current difficulty config and the
				// session mode.
				return new CompletePlayModeConfig(SessionMode, m_difficultyConfig.IsTimed(), m_difficultyConfig.InitialInsanityLevel == InsanityLevel.InsaneMode);
			}
		}
		
		public PlaySessionMode SessionMode
		{
			get{ return m_sessionConfig.SessionMode; }
		}
		
		public SessionConfig SessionConfiguration
		{
			get{ return m_sessionConfig; }
		}
		
		public IDifficultyConfig DifficultyConfig
		{
			get { return m_difficultyConfig; }
		}
		
		public IMetricsValueProvider Metrics
		{
			get { return m_sessionState.Metrics; }
		}
		
		private IProgressStatsProvider CurrentProgressStatsProvider
		{
			get
			{
				IProgressStatsProvider statsProvider = null;
				if(m_sessionResourceHelper != null)
				{
					statsProvider = m_sessionResourceHelper.DryRunStatsProvider;
				}
				
				// Uses the provisional dry-run stats only during an unfinished composite session
				// once StartSession has created the helper. In every other case, including the
				// constructor's Setup call, it uses the global service.
				if(statsProvider != null && m_games.Count > 1 && CurrentState != PlaySessionState.Complete)
				{
					return statsProvider;
				}
				
				return ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>();
			}
		}
		#endregion
		
		private SkillRank GetSkillRank(string _minigame)
		{
			return CurrentProgressStatsProvider.GetMinigameSkillRank(_minigame);
		}
		
		public void notify(ValleRia.Events.Event _event)
		{
			// Mediator events are matched by their type string. A "GameCompleted" event is cast to
			// GameCompleted to read its results.
			if(_event.type == "SceneInitialized")
			{
				DispatchEvent(new PlaySessionReadyToPlay(this));
			}
			else if(_event.type == "GameCompleted")
			{
				GameCompleted ev = (GameCompleted)_event;
				HandleMinigameComplete(ev.Results);
			}
			else if(_event.type == "AbortGame")
			{
				HandleMinigameAbort();
			}
		}
		
		private IPerkEffectExecutionHelper EffectExecutor
		{
			get
			{
				// Looked up from the services on every access rather than stored.
				return ValleRia.Application.ServicesByType.GetService<IPerkEffectExecutionHelper>();
			}
		}

        private IList<string> m_games;
		private int m_currentIndex;
		private bool m_showingFinalResults = false;
		private string m_lastGame;
		private IList<GameResultInfo> m_results;
		private GameMediator m_currentMediator;
		
		private SessionConfig m_sessionConfig;
		private IDifficultyConfig m_difficultyConfig;
		private MinigameResourceHelper m_minigameResourceHelper;
		private SessionResourceHelper m_sessionResourceHelper;
		
		/// <summary>
		/// Replaced on each Setup call with the core-var provider from the difficulty factory.
		/// </summary>
		private IGameCoreVarProvider m_coreVarProvider = null;
		
		private IResultsButtonActionFactory m_btnActionFactory;
		
		private SessionState m_sessionState;

    }
}
