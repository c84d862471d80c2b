/*
 * Builds the main menu's intro sequences from MainMenuData. The first-visit sequence runs OnBegin,
 * starts a looping logo sound, snaps the logo up by its own height, and slides it back down,
 * stopping the loops when the slide ends. It then plays Sprocket's first intro lines and finally
 * OnFinished. Later visits show at most one speech bubble: personalized when a player name is
 * known, with an extra daily boost line when that feature is ready.
 */
using System.Collections.Generic;

using ZENLALIA.Flow.DailyBoost;

using ValleRia.Actions;
using ValleRia.Ads;

using UnityEngine;

namespace ZENLALIA.Flow
{
    public class MainMenuActionFactory
    {
        private const string SND_LOGO_SLIDES_DOWN = "SND_LOGO_SLIDES_DOWN";
        private MainMenuData m_mainMenuData;
        private Vector3 m_logoFinalPosition;

        public MainMenuActionFactory(MainMenuData _mainMenuData)
        {
            m_mainMenuData = _mainMenuData;
        }

        /// <summary>
        /// Both logo positions are read from the live widget while this tree is built, before any
        /// move runs. The final position is therefore where the layout placed the logo, and the
        /// start position is that plus its height.
        /// </summary>
        public IAction CreateInitialSequenceAction()
        {
            return new SequencialCompositeAction(
                m_mainMenuData.OnBegin,
                new DelegateAction(() => SoundManager.instance.PlaySoundLoop(SND_LOGO_SLIDES_DOWN, -1)),
                GetLogoPlaceAction(),
                GetLogoSlideAction(),
                MainMenuInitialAction()
            );
        }

        public IAction CreateSubsequentSequenceAction()
        {
            // Wrapping the single step in a sequence keeps the return type the same as the
            // first-visit path.
            return new SequencialCompositeAction(
                MainMenuSubsequentAction(m_mainMenuData.ShowSprocketBubble, m_mainMenuData.PlayerName)
            );
        }

        private IAction MainMenuInitialAction()
        {
            SequencialCompositeAction dialog = new SequencialCompositeAction();

            IList<string> str = SprocketSpeechProvider.GetMainMenuFirstIntro();
            IList<string> sounds = SprocketSpeechProvider.GetSprocketSoundMainMenuFirstTime();
            // Each line becomes its own fast-forward protected bubble with sounds[i], so the sound
            // list needs at least as many entries as the text list.
            for (int i = 0; i < str.Count; i++) {
                dialog.Add(ActionFactory.CreateFFProtect(ActionFactory.CreateBubbleSay(new List<string> { str[i] }, -1f, sounds[i])));
            }

            dialog.Add(m_mainMenuData.OnFinished);

            return dialog;
        }

        private IAction MainMenuSubsequentAction(bool _showSprocketBubble, string _playerName)
        {
            SequencialCompositeAction dialog = new SequencialCompositeAction();

            // A NullAction stands in when no bubble is wanted, so the sequence still has a step.
            if (_showSprocketBubble) {
                dialog.Add(GetSprocketSayMainMenuSubsequent(_playerName));
            }
            else {
                dialog.Add(new NullAction());
            }

            return dialog;
        }

        private IAction GetSprocketSayMainMenuSubsequent(string _playerName)
        {
            IList<string> strs;
            IAction sayAction;
            
            // A non-empty player name picks the personalized bubble and text; null or empty falls
            // back to the generic one.
            if (!string.IsNullOrEmpty(_playerName)) {
                strs = GetMainMenuDailyBoostAction(true);
                sayAction = ActionFactory.CreateFFProtect(ActionFactory.CreateBubbleSayPersonalized(strs, _playerName, -1f, SprocketSpeechProvider.GetSprocketSoundMainMenuSubsequent()));
            }
            else {
                strs = GetMainMenuDailyBoostAction(false);
                sayAction = ActionFactory.CreateFFProtect(ActionFactory.CreateBubbleSay(strs, -1f, SprocketSpeechProvider.GetSprocketSoundMainMenuSubsequent()));
            }
            
            return sayAction;
        }

        private IList<string> GetMainMenuDailyBoostAction(bool _personalized)
        {
            IList<string> str = new List<string>();

            if (_personalized) {
                str.Add(SprocketSpeechProvider.GetMainMenuSubsequentIntroPersonalized());
            }
            else {
                str.Add(SprocketSpeechProvider.GetMainMenuSubsequentIntro());
            }

            // The daily boost line is added only when it is unlocked, available today, and
            // completed quick-game sessions are at least FTUEConsts.TotalGuidedMinigames.
            if (ZENLALIALumHelper.Instance.IsDailyBoostUnlocked
                && ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>().IsDailyBoostAvailable 
                && ValleRia.Application.ServicesByType.GetService<IHistoricalMetricsProvider>().QuickGameSessionsComplete >= FTUEConsts.TotalGuidedMinigames) {
                str.Add(SprocketSpeechProvider.GetMainMenuSubsequentDailyBoostReady());
            }

            return str;
        }

        private IAction GetLogoSlideAction()
        {
            // When the slide completes, it stops all sound loops, which ends the loop started in
            // CreateInitialSequenceAction.
            return new MoveTo(
                m_mainMenuData.LogoContainerName,
                m_mainMenuData.LogoSlideTime,
                GetLogoFinalPosition(),
                m_mainMenuData.LogoEasing,
                new DelegateAction(() => SoundManager.instance.StopLoops())
            );
        }

        private IAction GetLogoPlaceAction()
        {
            // A zero-duration move, so the logo jumps straight to its raised start point.
            return new MoveTo(
                m_mainMenuData.LogoContainerName,
                0,
                GetLogoInitialPosition(),
                m_mainMenuData.LogoEasing
            );
        }

        /// <summary>
        /// Returns the logo's local position raised by the widget height; for example, y 100 and
        /// height 80 give 180. If no object has that name, it returns Vector3.zero.
        /// </summary>
        private Vector3 GetLogoInitialPosition()
        {
            GameObject logoContainer = GameObject.Find(m_mainMenuData.LogoContainerName);
            if (logoContainer != null) {
                UIWidget w = logoContainer.GetComponent<UIWidget>();
                Vector3 position = w.transform.localPosition;
                position.y += w.height;
                return position;
            }
            return Vector3.zero;
        }

        private Vector3 GetLogoFinalPosition()
        {
            GameObject logoContainer = GameObject.Find(m_mainMenuData.LogoContainerName);
            if (logoContainer != null) {
                UIWidget w = logoContainer.GetComponent<UIWidget>();
                Vector3 position = w.transform.localPosition;
                return position;
            }
            return Vector3.zero;
        }
    }
}
