/*
 * Builds the action tree that starts the daily boost screen. CreateStartupAction is the entry
 * point. On the session's first game it picks a personalized or a non-personalized spin sequence
 * and wraps it in fast-forward protection; on later games it only restores the rollers and shows
 * the buttons while the intro music plays. Each spin sequence first sets every roller spinning
 * endlessly at constant speed. After a per-roller delay it aborts that endless roll and starts a
 * decelerating roll that lands on the roller's game. CreateInitialInfiniteRolling must run before
 * CreateRollToAction, because the latter aborts the rolls stored in m_initialInfiniteRollings by
 * index.
 */
using System.Collections.Generic;

using ZENLALIA.Flow.DailyBoost;

using ValleRia.Actions;
using ValleRia.Collections;
using ValleRia.Games;

namespace ZENLALIA.Flow
{
    public class DailyBoostActionFactory
    {
        private const string SND_DAILY_BOOST_MACHINE_MINIGAME_PANEL = "SND_DAILY_BOOST_MACHINE_MINIGAME_PANEL";
        private const string SND_DAILY_BOOST_MACHINE_START = "Sounds/daily_boost_machine_start";
        private const string SND_DAILY_BOOST_MACHINE_LOOP = "Sounds/daily_boost_machine_loop";
        private const string SND_DAILY_BOOST_MACHINE_STOP = "Sounds/daily_boost_machine_stop";
        private const float DAILY_BOOST_LOOP_TIME = 1.157f;
        private DailyBoostData m_dailyBoostData;
        /// <summary>
        /// Passed as the acceleration of each AccelNumberRoller, starting from InitialRollerSpeed.
        /// </summary>
        private float DECCELERATION = -0.9998f;
        /// <summary>
        /// Written by CreateInitialInfiniteRolling and read by index in CreateRollToAction. Each
        /// call replaces the list, so the roll-to action only aborts rolls from the most recent
        /// call.
        /// </summary>
        private IList<IAction> m_initialInfiniteRollings;
        
        public DailyBoostActionFactory(DailyBoostData _dailyBoostData)
        {
            m_dailyBoostData = _dailyBoostData;
        }

        /// <summary>
        /// Reads IDailyBoostGenerator.IsPersonalized each time the property is read, so the branch
        /// reflects the service state when the startup action is built.
        /// </summary>
        private IAction FirstGameStartupAction
        {
            get {
                if (ValleRia.Application.ServicesByType.GetService<IDailyBoostGenerator>().IsPersonalized) {
                    return FirstGameStartupActionPersonalized;
                } else {
                    return FirstGameStartupActionNonPersonalized;
                }
            }
        }

        /// <summary>
        /// No rolling here: all roller and lit-number state is set at once, then the buttons are
        /// shown, alongside the looping intro sound.
        /// </summary>
        private IAction SubsequentGameStartupAction
        {
            get {
                IAction actions = new SequencialCompositeAction(
                    new SetCurrentState(m_dailyBoostData.MiniGameRollers, m_dailyBoostData.LitNumberSprites, m_dailyBoostData.Session, m_dailyBoostData.SetMinigameLabelsCallback, SetCurrentState.StateToSet.All),
                    new DelegateAction(m_dailyBoostData.ShowButtons)
                );

                return new ConcurrentCompositeAction(
                    ActionFactory.CreatePlayIntro(GraphicLayer.ins.SND_DAILY_BOOST_VAR, true, 0f), 
                    actions
                );
            }
        }

        /// <summary>
        /// Draws one random minigame name per session game and puts them on the rollers as
        /// placeholder faces. Each read draws a new list.
        /// </summary>
        private IAction SetRandomGamesAction
        {
            get {
                List<string> randomGames = new List<string>(MiniGameTypes.AllMiniGames.GetRandom(m_dailyBoostData.Session.AllGames.Count));
                return new SetMinigameCurrentState(
                    m_dailyBoostData.MiniGameRollers,
                    randomGames 
                );
            }
        }

        /// <summary>
        /// Sets random games, waits 3 s, then runs the machine sounds and endless rolling in
        /// parallel with a further 3 s wait, roll-to with two extra cycles, and the lit numbers.
        /// The roll-to stage therefore starts about 6 s after the random games are set. This
        /// sequence does not call ShowButtons.
        /// </summary>
        private IAction FirstGameStartupActionPersonalized
        {
            get {
                IAction initLitNumbersAction = new SetCurrentState(m_dailyBoostData.MiniGameRollers, m_dailyBoostData.LitNumberSprites, m_dailyBoostData.Session, m_dailyBoostData.SetMinigameLabelsCallback, SetCurrentState.StateToSet.LitNumbers);
                IAction dailyBoostBehavior = StandardActionFactory.CreateDelay(System.TimeSpan.FromSeconds(3));
                // Must be built before rollToAction so that m_initialInfiniteRollings holds these
                // rolls when CreateRollToAction indexes it.
                IAction initialInfiniteRollingBehavior = CreateInitialInfiniteRolling();
                IAction rollToAction = CreateRollToAction(m_dailyBoostData.RollerDelays, 2);
                IAction personalizedBehavior = new ConcurrentCompositeAction(
                    ActionFactory.CreatePlayIntroOutroLoop(SND_DAILY_BOOST_MACHINE_START, SND_DAILY_BOOST_MACHINE_LOOP, SND_DAILY_BOOST_MACHINE_STOP, DAILY_BOOST_LOOP_TIME),
                    ActionFactory.CreatePlayIntro(GraphicLayer.ins.SND_DAILY_BOOST, true, 0f),
                    initialInfiniteRollingBehavior,
                    new SequencialCompositeAction(
                        StandardActionFactory.CreateDelay(System.TimeSpan.FromSeconds(3)),
                        rollToAction,
                        initLitNumbersAction
                        )
                    );

                IAction completeSequence = new SequencialCompositeAction(
                    SetRandomGamesAction,
                    dailyBoostBehavior,
                    personalizedBehavior
                );

                return completeSequence;
            }
        }

        /// <summary>
        /// All branches start together: sounds, random games, protected endless rolling, and a
        /// timed chain. The chain waits for the Sprocket startup action and 0.3 s, rolls to targets
        /// with one extra cycle, sets the lit numbers, waits 0.2 s and shows the buttons.
        /// </summary>
        private IAction FirstGameStartupActionNonPersonalized
        {
            get {
                IAction initLitNumbersAction = new SetCurrentState(m_dailyBoostData.MiniGameRollers, m_dailyBoostData.LitNumberSprites, m_dailyBoostData.Session, m_dailyBoostData.SetMinigameLabelsCallback, SetCurrentState.StateToSet.LitNumbers);
                IAction initialInfiniteRollingBehavior = CreateInitialInfiniteRolling();
                IAction rollToAction = CreateRollToAction(m_dailyBoostData.RollerDelays, 1);
                IAction nonPersonalizedBehavior = new ConcurrentCompositeAction(
                    ActionFactory.CreatePlayIntroOutroLoop(SND_DAILY_BOOST_MACHINE_START, SND_DAILY_BOOST_MACHINE_LOOP, SND_DAILY_BOOST_MACHINE_STOP, DAILY_BOOST_LOOP_TIME),
                    ActionFactory.CreatePlayIntro(GraphicLayer.ins.SND_DAILY_BOOST, true, 0f),
                    SetRandomGamesAction,
                    ActionFactory.CreateFFProtect(initialInfiniteRollingBehavior),
                    new SequencialCompositeAction(
                        SprocketActionFactory.FirstDailyBoostStartupAction,
                        StandardActionFactory.CreateDelay(System.TimeSpan.FromSeconds(0.3)),
                        rollToAction,
                        initLitNumbersAction,
                        new Delay(System.TimeSpan.FromSeconds(0.2)),
                        new DelegateAction(m_dailyBoostData.ShowButtons)
                        )
                    );

                return nonPersonalizedBehavior;
            }
        }
        
        /// <summary>
        /// CurrentGameIndex 0 means the first game of the session, the only one that gets the spin
        /// animation.
        /// </summary>
        public IAction CreateStartupAction()
        {
            if (m_dailyBoostData.Session.CurrentGameIndex == 0) {
                return ActionFactory.CreateFFProtect(FirstGameStartupAction);
            } else {
                return SubsequentGameStartupAction;
            }
        }

        /// <summary>
        /// Creates one endless roll per roller. The int.MaxValue target keeps each roll from
        /// finishing by itself, so it ends only when CreateRollToAction aborts it.
        /// </summary>
        private IAction CreateInitialInfiniteRolling()
        {
            IList<IAction> actions = new List<IAction>();
            foreach (MiniGameRoller miniGameRoller in m_dailyBoostData.MiniGameRollers) {
                DailyBoost.RollMiniGameAction rollAction = new DailyBoost.RollMiniGameAction(
                    new ConstSpeedNumberRoller(miniGameRoller, m_dailyBoostData.InitialRollerSpeed),
                    int.MaxValue
                );

                actions.Add(rollAction);
            }

            m_initialInfiniteRollings = actions;

            return new ConcurrentCompositeAction(actions);
        }

        /// <summary>
        /// Builds one chain per session game, run in parallel. Each chain waits its own delay,
        /// aborts roller i's endless roll, decelerates onto the target slot, and then fires the
        /// callbacks with i. Different delays make the rollers stop one after another.
        /// </summary>
        private IAction CreateRollToAction(IList<double> _delays, int _rollCycle)
        {
            IList<IAction> actions = new List<IAction>();
            for (int i = 0; i < m_dailyBoostData.Session.AllGames.Count; i++) {
                // The game name is parsed into MiniGameTypes.names, and the enum value minus one
                // is used as the slot within one cycle. Enum.Parse throws ArgumentException for a
                // name that is not a member.
                int cycleIndex = (int)System.Enum.Parse(typeof(MiniGameTypes.names), m_dailyBoostData.Session.AllGames[i]) - 1;
                // Adds whole cycles in front of the slot. For example, with 10 minigames, a game
                // whose enum value is 4, and _rollCycle 2, the target is 2*10 + 3 = 23.
                cycleIndex = (_rollCycle * MiniGameTypes.AllMiniGames.Count) + cycleIndex;

                IAction soundAction = new NullAction();
                // Only the first game's chain plays the panel sound; the others use a NullAction,
                // so the sound plays once per spin.
                if (i == 0) {
                    soundAction = ActionFactory.CreatePlaySound(SND_DAILY_BOOST_MACHINE_MINIGAME_PANEL);
                }

                IAction miniGameAction = new SequencialCompositeAction(
                    StandardActionFactory.CreateDelay(System.TimeSpan.FromSeconds(_delays[i])),
                    new Abort(m_initialInfiniteRollings[i]),
                    new DailyBoost.RollMiniGameAction(
                        new AccelNumberRoller(m_dailyBoostData.MiniGameRollers[i], m_dailyBoostData.InitialRollerSpeed, DECCELERATION),
                        cycleIndex
                    ),
                    soundAction,
                    StandardActionFactory.CreateDelegate(m_dailyBoostData.AnimateMiniGameCallback, i),
                    StandardActionFactory.CreateDelegate(m_dailyBoostData.OnMiniGameAnimationFinished, i)
                );
                actions.Add(miniGameAction);
            }

            return new ConcurrentCompositeAction(actions);
        }
    }
}
