/*
 * Builds the animation sequence for the results screen, either for one finished game or for a
 * session of several games. The view first fills the write-only properties with widgets, rollers,
 * sounds and callbacks, then calls one of the two public builders. Each builder nests
 * SequencialCompositeAction and ConcurrentCompositeAction steps, drawing on ResultsActionFactory
 * and other factories, and returns the tree without playing it. Earned XP and tokens are read from
 * a resource diff, and the old values are found by subtracting those earnings from current totals
 * so that rollers count up from them. Guided game flow hooks and analytics delegates are placed at
 * fixed points in the sequence.
 */
using System;
using System.Collections.Generic;
using ValleRia.Actions;
using System.Linq;
using ZENLALIA;
using ZENLALIA.Flow;
using ZENLALIA.Flow.Results;
using UnityEngine;
using System.Xml.Serialization;
using ValleRia;
using ValleRia.Games;
using ValleRia.Application;
using ZENLALIA.Content;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Values are read from the fields while the action tree is being built, so every property the
	/// chosen builder uses must be set before GetActionForSingleGameResults or
	/// GetActionForCompositeGameResults is called.
	/// </summary>
	public class ResultsActionProvider
    {
        #region fields
        /// <summary>
        /// The single-game builder reads only index 0 of this list, while the composite builder
        /// passes the whole list on.
        /// </summary>
        private IList<GameResultInfo> m_allResults;
        /// <summary>
        /// Can be null when the three-argument constructor is used, and only the composite builder
        /// reads it.
        /// </summary>
        private SessionStateChange m_stateChange;
        /// <summary>
        /// Supplies the metrics for m_basicMetricsProvider and the initial and intermediate
        /// snapshots that set where the skill sliders start.
        /// </summary>
        private SessionState m_sessionState;
        private IProgressStatsProvider m_progressStatsProvider;
        private IBasicMetrics m_basicMetricsProvider;
        //labels
        private UILabel m_scoreLabel;
        private UILabel m_tokenLabel;
        //arrays
        private UISprite[] m_stars;
        /// <summary>
        /// Indexed in step with m_stars, so it needs at least as many clips as there are star
        /// sprites that get shown.
        /// </summary>
        private AudioClip[] m_starSounds;
        private UISprite[] m_starsSockets;
        /// <summary>
        /// The left and right cover frames are handed to ShowInsaneAction together with
        /// m_frameDuration.
        /// </summary>
        private UISprite[] m_insaneCoverLSprites;
        private UISprite[] m_insaneCoverRSprites;
        //float
        private float m_frameDuration;
        //widgets
        private UIWidget[] m_newBestWidgets;
        private UIWidget[] m_perfectWidgets;
        private UISprite[] m_difficultySprites;
        private UISprite[] m_difficultyPointerSprites;
        private UILabel m_difficultyLabel;
        private UIWidget m_difficultyBeforeWidget;
        private UIWidget m_difficultyAfterWidget;

        private UISprite m_percentileFill;
        private Action m_showStaticElements;
        private Action m_showButtons;
        private Action m_showFlawless;
        //other
        private ResultsActionFactory m_actionFactory;
        /// <summary>
        /// These displays animate from their current value to the earned amount passed to the
        /// factory roll actions.
        /// </summary>
        private INumericDisplay m_xpRoller;
        private INumericDisplay m_scoreRoller;
        private INumericDisplay m_accuracyRoller;
        private INumericDisplay m_percentileRoller;
        private INumericDisplay m_tokenRoller;
        //new skill stuff
        private SkillSlider[] m_skillSliders;
        private RollerPanel[] m_skillRollers;
        /// <summary>
        /// The single-game builder uses only index 0, for the game's primary skill.
        /// </summary>
        private SkillSlider[] m_singleSliders;
        private RollerPanel[] m_singleRollers;
        private UISprite m_difficultyPointer;
        private UISprite m_difficultyGauge;

        /// <summary>
        /// Passed unchanged to the factory's composite skill action together with the pointer and
        /// gauge sprites.
        /// </summary>
        private float m_pointerRotDiff;
        private float m_gaugeRotDiff;
        private float m_gaugeTime;

        private ResultsHeartPanel m_heartPanel;

        /// <summary>
        /// Optional, and appended as the last step of either sequence when it is set.
        /// </summary>
        private IAction m_onResultsShown;
        private ValleRia.Actions.IAction m_onInsaneShown;
        #endregion

        /// <summary>
        /// This constructor takes the session state change from which the composite earnings are read.
        /// </summary>
        /// <param name="_allResults">_all results.</param>
        /// <param name="_stateChange">_state change.</param>
        public ResultsActionProvider(IList<GameResultInfo> _allResults, SessionStateChange _stateChange, IProgressStatsProvider _statsProvider, SessionState _sessionState)
        {
            // m_sessionState must be non-null, because the metrics wrapper below reads its Metrics
            // at construction time.
            m_allResults = _allResults;
            m_stateChange = _stateChange;
            m_sessionState = _sessionState;
            m_progressStatsProvider = _statsProvider;
            m_actionFactory = new ResultsActionFactory();
            m_basicMetricsProvider = new BasicMetrics(m_sessionState.Metrics); ;
        }

        /// <summary>
        /// This constructor is used when no session state change is available.
        /// </summary>
        /// <param name="_allResults">_all results.</param>
        public ResultsActionProvider(IList<GameResultInfo> _allResults, IProgressStatsProvider _statsProvider, SessionState _sessionState) : this(_allResults, null, _statsProvider, _sessionState){}

        /// <summary>
        /// Get the first element from the result array. This is useful only in the context of
        /// single game result actions.
        /// </summary>
        /// <value>The single game results.</value>

        private GameResultInfo SingleGameResults
        {
            // Throws if the result list is empty, since every single-game path reads element 0.
            get { return m_allResults[0]; }
        }

        #region public methods

        /// <summary>
        /// This action plays when the game is over. It displays tokens, xp
        /// </summary>
        public IAction GetActionForSingleGameResults(IPlaySessionInfoProvider _sessionInfo)
        {
            // now that these values are properly updated, we need to get a record of the old values
            // so that our "roller" animates from that value to the new one.
            SequencialCompositeAction animAction = new SequencialCompositeAction();

            // Built before any animation step so that its wrapped action, if there is one, comes
            // first in the sequence.
            IAction gameflowResultsAction = ServicesByType.GetService<IGuidedGameFlow>().OnSingleGameResultsWillBegin(_sessionInfo, SingleGameResults);
            animAction.AddIfNotNull(ActionFactory.CreateFFProtect(gameflowResultsAction));//WARNING: this comes outside of the normal flow!!because we want it to show immediately (even before the anims)
            // Built early because whether it is null decides two things: whether the intro step is
            // added and whether the performance step runs near the end.
            IAction acctionPerformanceSprocketAction = SprocketActionFactory.SingleResultsActionPerformance(SingleGameResults,_sessionInfo);
            // Sets the bar to current XP minus this game's XP so the later XP roll animates up
            // from it; for example, 1200 current and 150 earned starts the bar at 1050.
            animAction.Add(m_actionFactory.CreateSetXPBar(PreviousXP));
            string primarySkill = MinigameInfo.GetPrimarySkill(SingleGameResults.gameId);
            List<string> skillList = new List<string> { primarySkill};

            // Places only the primary skill's slider, at once, at the index taken from the
            // intermediate snapshot.
            animAction.Add(m_actionFactory.CreateInstantSlideActions(skillList, m_singleSliders, PreviousCategoryIndices));
            // The intro plays when there is performance feedback to show, or when the metrics
            // report exactly one game played.
            if ((acctionPerformanceSprocketAction != null) || (m_basicMetricsProvider.GetGamesPlayed() == 1))
            {
                animAction.Add(SprocketActionFactory.SingleResultsActionIntro());
            }

            //awarding stars
            for (int i = 0; i < SingleGameResults.starsComplete; ++i)
            {
                // Stars beyond the sprite array are skipped; with starsComplete at 4 and three
                // sprites, only three stars appear.
                if (i > m_stars.Length - 1)
                {
                    continue;
                }

                // Each star is followed by its own sound in the sequence, so stars appear one at a
                // time, each with a sound.
                animAction.Add(new ShowStarAction(m_stars[i], 0.4f, 0.25f));
                animAction.Add(new PlaySoundAction(m_starSounds[i]));
            }

            //insane
            if (SingleGameResults.insaneRound)
            {
                // The m_onInsaneShown action is handed to ShowInsaneAction.
                animAction.Add(new ShowInsaneAction(m_insaneCoverLSprites,m_insaneCoverRSprites,m_frameDuration, m_onInsaneShown));
            }

            //roll and show score
            animAction.Add(m_actionFactory.CreateRollScore(m_scoreRoller, SingleGameResults.score));
            // Adds the new-best widget animation only when IsScoreNewBest holds.
            if (IsScoreNewBest)
            {
                animAction.Add(m_actionFactory.CreateBestScoreAction(m_newBestWidgets, 0.25f, 0.05f));
            }

            // Accuracy and percentile run side by side, each after a 0.05 s delay. Accuracy is
            // scaled by 100, so 0.87 shows as 87.
            ConcurrentCompositeAction xpBookReel = new ConcurrentCompositeAction();
            animAction.Add(xpBookReel);

            xpBookReel.Add(new SequencialCompositeAction(new Delay(TimeSpan.FromSeconds(0.05f)),
			m_actionFactory.CreateRollAccuracy(m_accuracyRoller, SingleGameResults.Accuracy * 100f)));

            xpBookReel.Add(new SequencialCompositeAction(new Delay(TimeSpan.FromSeconds(0.05f)),
			m_actionFactory.CreateShowPercentile(m_percentileRoller, m_percentileFill, SingleGameResults.gameId, SingleGameResults.score)));

            // This analytics call is placed in the sequence after the accuracy and percentile
            // group.
            animAction.Add(new DelegateAction<GameResultInfo, IProgressStatsProvider, IPlaySessionInfoProvider>(ZENLALIAAnalytics.instance.SingleResultsAnimsHalfComplete, SingleGameResults, m_progressStatsProvider, _sessionInfo));

            // XP and then tokens roll one after the other, while the skill rank gauge animates
            // beside them in the same concurrent group.
            ConcurrentCompositeAction scoreTokenLbookReel = new ConcurrentCompositeAction();
            animAction.Add(scoreTokenLbookReel);

            //xp
            scoreTokenLbookReel.Add(new SequencialCompositeAction(new Delay(TimeSpan.FromSeconds(0.05f)),
            						new SequencialCompositeAction(m_actionFactory.CreateRollXP(m_xpRoller, EarnedXP),
            							new Delay(TimeSpan.FromSeconds (0.05f)), m_actionFactory.CreateRollTokens(m_tokenRoller, EarnedTokens)
                            )
                 )
             );

            scoreTokenLbookReel.Add(new SequencialCompositeAction(
                                        m_actionFactory.CreateCompositeSkillAction(SingleGameResults.SkillRankBefore,SingleGameResults.SkillRankAfter,m_difficultySprites,m_difficultyPointerSprites,m_difficultyLabel, m_difficultyPointer, m_difficultyGauge,m_pointerRotDiff,m_gaugeRotDiff)
                 )
             );

            // Rolls and slides the primary skill using roller and slider index 0, starting from
            // the intermediate snapshot indices, with 0.5 and 0.15 as timing arguments.
            animAction.Add(m_actionFactory.CreateSingleRollSkillAction(skillList[0],m_singleRollers[0], m_singleSliders[0], m_progressStatsProvider, PreviousCategoryIndices, 0.5f, 0.15f));

            //sprocket results
            if (acctionPerformanceSprocketAction != null)
            {
                animAction.Add(new Delay(TimeSpan.FromSeconds(0.05f)));
                animAction.Add(acctionPerformanceSprocketAction);
            }

            // The end-of-results flow hook comes after the performance step and is added only if
            // it is non-null.
            IAction gameflowAction = ServicesByType.GetService<IGuidedGameFlow>().OnSingleGameResults(_sessionInfo, SingleGameResults);
            animAction.AddIfNotNull(ActionFactory.CreateFFProtect(gameflowAction));

            // ShouldShowHeartPanel is evaluated now, at build time. When the panel is not shown, a
            // NullAction fills the slot so the button group keeps the same three parts.
            IAction heartAction = ShouldShowHeartPanel && m_heartPanel != null ? m_actionFactory.CreateResultsHeartPanelAction(m_heartPanel, m_allResults[0].gameId) : new NullAction();
            //buttons
            animAction.Add(new ConcurrentCompositeAction(ActionFactory.CreateFFProtect(SprocketActionFactory.HideSprocket()), 
                                                         heartAction, 
                                                         StandardActionFactory.CreateDelegate(m_showButtons)));

            // This analytics call follows the group that shows the buttons.
            animAction.Add(new DelegateAction<GameResultInfo, IProgressStatsProvider, IPlaySessionInfoProvider>(ZENLALIAAnalytics.instance.ButtonsAppearedInSingleResults, SingleGameResults, m_progressStatsProvider, _sessionInfo));
            
            if (m_onResultsShown != null)
            {
                animAction.Add(m_onResultsShown);
            }

            return animAction;
        }

        /// <summary>
        /// This function build an action that plays when the user has finished more than one game.
        /// </summary>
        /// <returns>The action for composite game results.</returns>
        /// <param name="_sessionInfo">_session info.</param>
        public IAction GetActionForCompositeGameResults(IPlaySessionInfoProvider _sessionInfo)
        {
            // The composite path has no stars, score or percentile; it shows the skill sliders and
            // the rollers for the totals.
            SequencialCompositeAction animAction = new SequencialCompositeAction();

            IList<string> skillList = MinigameInfo.AllSkills;
            // The starting XP is the service's current XP minus the session's XP diff, by the same
            // subtraction PreviousXP uses for one game.
            animAction.Add(m_actionFactory.CreateSetXPBar(ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().XP - EarnedResourceInComposite(m_stateChange, "xp")));

            // show the game and set it to their prior position (on the scale N-Z) 
            animAction.Add(m_actionFactory.CreateInstantSlideActions(skillList, m_skillSliders, InitialCategoryIndices));

            // Starts every skill from the initial snapshot indices and rolls them one after
            // another across all results.
            animAction.Add(m_actionFactory.CreateSequentialRollAndSkillAction(skillList, m_skillRollers, m_skillSliders, m_allResults, m_progressStatsProvider, InitialCategoryIndices, 0.5f, 0.15f));

            // Both amounts come from the session diff, so m_stateChange must be set here.
            int earnedTokens = EarnedResourceInComposite(m_stateChange, "tokens");
            int earnedXP = EarnedResourceInComposite(m_stateChange, "xp");

            //roll xp and tokens
            animAction.Add(new ConcurrentCompositeAction(m_actionFactory.CreateRollXP(m_xpRoller, earnedXP),
                                                         m_actionFactory.CreateRollTokens(m_tokenRoller, earnedTokens)));
            //buttons
            animAction.Add(StandardActionFactory.CreateDelegate(m_showButtons));
            // Fires after the buttons callback step.
            animAction.Add(new DelegateAction<IList<GameResultInfo>>(ZENLALIAAnalytics.instance.ButtonsAppearedInCompositeResults, m_allResults));

            // The flow hook is added last before m_onResultsShown, and only if it is non-null.
            IAction gameflowAction = ServicesByType.GetService<IGuidedGameFlow>().OnCompositeGameResults(_sessionInfo, m_allResults);
            animAction.AddIfNotNull(ActionFactory.CreateFFProtect(gameflowAction));

            if (m_onResultsShown != null)
            {
                animAction.Add(m_onResultsShown);
            }

            return animAction;
        }
        #endregion
        #region private methods
        /// <summary>
        /// Returns true for the first result flagged HasNewLevel and gives LevelDevelopment.Second
        /// as the level. When no result is flagged, or the list is empty, it returns false with -1.
        /// </summary>
        private bool UserEarnedNewLevel(IList<GameResultInfo> _results, out int _newLevel)
        {
            foreach (GameResultInfo info in _results)
            {
                if (info.HasNewLevel)
                {
                    _newLevel = info.LevelDevelopment.Second;
                    return true;

                }
            }
            _newLevel = -1;

            return false;
        }

        /// <summary>
        /// Dereferences the state change directly, so it needs the four-argument constructor with a
        /// non-null change.
        /// </summary>
        private int EarnedResourceInComposite(SessionStateChange _stateChange, string _resourceID)
        {
            return _stateChange.diffState.GetResourceCount(_resourceID);
        }
        #endregion
        #region properties
        /// <summary>
        /// The view properties below are write-only and only store the value in the matching field.
        /// </summary>
        public UILabel ScoreLabel
        {
            set
            {
                m_scoreLabel = value;
            }
        }

        public UILabel TokenLabel
        {
            set
            {
                m_tokenLabel = value;
            }
        }

        public UISprite[] Stars
        {
            set
            {
                m_stars = value;
            }
        }

        public AudioClip[] StarSounds
        {
            set
            {
                m_starSounds = value;
            }
        }

        public UISprite[] StarsSockets
        {
            set
            {
                m_starsSockets = value;
            }
        }


        public UISprite[] InsaneCoverLSprites
        {
            set
            {
                m_insaneCoverLSprites = value;
            }
        }

        public UISprite[] InsaneCoverRSprites
        {
            set
            {
                m_insaneCoverRSprites = value;
            }
        }

        /// <summary>
        /// Passed to ShowInsaneAction as the frame duration for the cover sprites.
        /// </summary>
        public float FrameDuration
        {
            set
            {
                m_frameDuration = value;
            }
        }

        /// <summary>
        /// Appended after every other step in both builders when it is not null.
        /// </summary>
        public IAction OnResultsShown
        {
            set
            {
                m_onResultsShown = value;
            }
        }

        public IAction OnInsaneShown
        {
            set
            {
                m_onInsaneShown = value;
            }
        }

        public UIWidget[] NewBestWidgets
        {
            set
            {
                m_newBestWidgets = value;
            }
        }

        public UIWidget[] PerfectWidgets
        {
            set
            {
                m_perfectWidgets = value;
            }
        }

        public UISprite[] DifficultySprites
        {
            set
            {
                m_difficultySprites = value;
            }
        }

        public UISprite[] DifficultyPointerSprites
        {
            set
            {
                m_difficultyPointerSprites = value;
            }
        }

        public UILabel DifficultyLabel
        {
            set
            {
                m_difficultyLabel = value;
            }
        }

        public UISprite PercentileFill
        {
            set
            {
                m_percentileFill = value;
            }
        }

        public Action ShowStaticItemsCallback
        {
            set
            {
                m_showStaticElements = value;
            }
        }

        /// <summary>
        /// Invoked through a delegate action when the sequence reaches the buttons step, in both
        /// builders.
        /// </summary>
        public Action ShowButtonsCallback
        {
            set
            {
                m_showButtons = value;
            }
        }

        public Action ShowFlawless
        {
            set
            {
                m_showFlawless = value;
            }
        }

        public INumericDisplay XpRoller
        {
            set
            {
                m_xpRoller = value;
            }
        }

        public INumericDisplay ScoreRoller
        {
            set
            {
                m_scoreRoller = value;
            }
        }

        public INumericDisplay AccuracyRoller
        {
            set
            {
                m_accuracyRoller = value;
            }
        }

        public INumericDisplay PercentileRoller
        {
            set
            {
                m_percentileRoller = value;
            }
        }

        public INumericDisplay TokenRoller
        {
            set
            {
                m_tokenRoller = value;
            }
        }

        public SkillSlider[] SkillSliders
        {
            set { m_skillSliders = value; }
        }

        public RollerPanel[] SkillRollers
        {
            set { m_skillRollers = value; }
        }

        public SkillSlider[] SingleSkillSliders
        {
            set { m_singleSliders = value; }
        }

        public RollerPanel[] SingleSkillRollers
        {
            set { m_singleRollers = value; }
        }

        public UISprite DifficultyPointer
        {
            set
            {
                m_difficultyPointer = value;
            }
        }

        public UISprite DifficultyGauge
        {
            set
            {
                m_difficultyGauge = value;
            }
        }

        /// <summary>
        /// Passed through to the composite skill action and not used anywhere else here.
        /// </summary>
        public float PointerRotDiff
        {
            set
            {
                m_pointerRotDiff = value;
            }
        }
        
        public float GaugeRotDiff
        {
            set
            {
                m_gaugeRotDiff = value;
            }
        }

        public float GaugeTime
        {
            set
            {
                m_gaugeTime = value;
            }
        }

        public ResultsHeartPanel ResultsHeartPanel
        {
            set
            {
                m_heartPanel = value;
            }
        }

        /// <summary>
        /// Read from this game's own resource diff, unlike the composite path, which reads the
        /// session state change.
        /// </summary>
        private int EarnedTokens
        {
            get { return SingleGameResults.diffState.GetResourceCount("tokens"); }
        }

        private int EarnedXP
        {
            get { return SingleGameResults.diffState.GetResourceCount("xp"); }
        }

        /// <summary>
        /// Current XP comes from the service, not from m_progressStatsProvider. For example, 1200
        /// current minus 150 earned gives 1050.
        /// </summary>
        private int PreviousXP
        {
            get 
            {
                int currentXP = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().XP;
                int prevXP = currentXP - EarnedXP;
                return prevXP;
            }
        }

        /// <summary>
        /// Uses equality with the stored best. A score of 540 against a best of 540 over 3 plays
        /// returns true, the same values over 1 play return false, and a best of 0 always returns
        /// false.
        /// </summary>
        private bool IsScoreNewBest
        {
            get
            {
                string gameID = SingleGameResults.gameId;
				int prevBest = m_basicMetricsProvider.GetBestScore(SingleGameResults.gameId);
                int gamesPlayed = m_basicMetricsProvider.GetGamesPlayed(gameID);
				if ((gamesPlayed > 1)&&(SingleGameResults.score == prevBest)&&(prevBest > 0 ))
                {
                    return true;
                }

                return false;

            }
        }

        /// <summary>
        /// Returns true when FreePass is not unlocked and the games counted for this version reach
        /// the configured threshold. With a threshold of 5, the fifth game shows the panel and the
        /// fourth does not.
        /// </summary>
        private bool ShouldShowHeartPanel
        {
            get
            {
                int showAfterGames = Vars.i.GetInt("gameresults_heart_panel_show_after_games");
                
				bool hasFreepassAlready = ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass");
                int gamesThisSession = ZENLALIA.Content.ZENLALIAMetrics.Instance.GetGamesPlayedInThisVersion();

				//has freepass already
				if (!hasFreepassAlready && gamesThisSession >= showAfterGames)
				{
					return true;
				}

                return false;
            }
        }

        /// <summary>
        /// The single-game builder uses these intermediate snapshot indices as the starting slider
        /// positions.
        /// </summary>
        private IDictionary<string, int> PreviousCategoryIndices
        {
            get { return m_sessionState.IntermediateSnapshot.CategoryIndices; }
        }

        /// <summary>
        /// The composite builder uses these initial snapshot indices so that sliders start from
        /// before the whole session.
        /// </summary>
        private IDictionary<string, int> InitialCategoryIndices
        {
            get { return m_sessionState.InitialSnapshot.CategoryIndices; }
        }
        #endregion
    }
}
