/*
 * Carries what DailyBoostActionFactory needs to build the daily boost roller animation: the
 * session, the roller and lit-number views, per-roller delays, UI callbacks and the starting
 * roller speed. Every value is set once in the constructor and then only read through getters.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Flow.DailyBoost
{
    public class DailyBoostData
    {
        private IPlaySessionInfoProvider m_session;
        /// <summary>
        /// Roller i is paired with Session.AllGames[i] and RollerDelays[i] by index, so this array
        /// needs at least as many entries as the session has games.
        /// </summary>
        private MiniGameRoller[] m_miniGameRollers;
        private UISprite[] m_litNumberSprites;
        /// <summary>
        /// Seconds to wait before roller i switches from endless spinning to its decelerating stop;
        /// one entry is needed per session game.
        /// </summary>
        private IList<double> m_rollerDelays;
        /// <summary>
        /// Both Action&lt;int&gt; callbacks receive the game index i once roller i has landed:
        /// animate first, then finished.
        /// </summary>
        private Action<int> m_animateMiniGameCallback;
        private Action<int> m_onMiniGameAnimationFinished;
        /// <summary>
        /// Handed to SetCurrentState, which runs it while restoring the roller and lit-number
        /// state.
        /// </summary>
        private Action m_setMinigameLabelsCallback;
        /// <summary>
        /// Called once the buttons may appear: after restoring state on later games, or at the end
        /// of the non-personalized first-game spin.
        /// </summary>
        private Action m_showButtons;
        /// <summary>
        /// Used both as the constant speed of the endless spin and as the starting speed of the
        /// decelerating roll, so a roller does not jump in speed when one replaces the other.
        /// </summary>
        private float m_initialRollerSpeed;

        public DailyBoostData(IPlaySessionInfoProvider _session, MiniGameRoller[] _miniGameRollers, UISprite[] _litNumberSprites, IList<double> _rollerDelays, Action<int> _animateMiniGameCallback, Action<int> _onMiniGameAnimationFinished, Action _setMinigameLabelsCallback, Action _showButtons, float _initialRollerSpeed)
        {
            m_session = _session;
            m_miniGameRollers = _miniGameRollers;
            m_litNumberSprites = _litNumberSprites;
            m_rollerDelays = _rollerDelays;
            m_animateMiniGameCallback = _animateMiniGameCallback;
            m_onMiniGameAnimationFinished = _onMiniGameAnimationFinished;
            m_setMinigameLabelsCallback = _setMinigameLabelsCallback;
            m_showButtons = _showButtons;
            m_initialRollerSpeed = _initialRollerSpeed;
        }

        public IPlaySessionInfoProvider Session
        {
            get {
                return m_session;
            }
        }

        public MiniGameRoller[] MiniGameRollers
        {
            get {
                return m_miniGameRollers;
            }
        }

        public UISprite[] LitNumberSprites
        {
            get
            {
                return m_litNumberSprites;
            }
        }

        public IList<double> RollerDelays
        {
            get {
                return m_rollerDelays;
            }
        }

        public Action<int> AnimateMiniGameCallback
        {
            get {
                return m_animateMiniGameCallback;
            }
        }

        public Action<int> OnMiniGameAnimationFinished
        {
            get {
                return m_onMiniGameAnimationFinished;
            }
        }

        public Action SetMinigameLabelsCallback
        {
            get {
                return m_setMinigameLabelsCallback;
            }
        }

        public Action ShowButtons
        {
            get {
                return m_showButtons;
            }
        }

        public float InitialRollerSpeed
        {
            get {
                return m_initialRollerSpeed;
            }
        }
    }
}
