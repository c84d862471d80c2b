using ZENLALIA.Scenes;
using Brimenex.Core;
using ValleRia.Application;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Scenes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ZENLALIA.Flow {

    public class StandardFTUE : AbstractFTUEProvider {

        public StandardFTUE() {
            
        }
        
        public override IAction OnMainMenuReady() {
            if (AreGuidedQuickGamesOver) {
                return new NullAction();
            }

            return new SequencialCompositeAction(
                ActionFactory.CreateInvisibleBlocking()
            );
        }

        public override IAction OnMainMenuSprocketGreetingComplete(MainMenuPlayPanel _panel) {
            return ActionFactory.CreateHideBlockingOverlay();
        }

        public override IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel) {
            if (AreGuidedQuickGamesOver) {
                return new NullAction();
            }

            return StopIfSceneChanges(
                GetTransparentBlock("btn-quick_game"),
                TutorialHandActionFactory.GetCreateHand(
                    TutorialHand.Orientation.Right,
                    0f,
                    default(Vector3),
                    null
                ),
                TutorialHandActionFactory.GetShowHand(
                    "btn-quick_game",
                    0.8f,
                    0.1f,
                    false
                ),
                TutorialHandActionFactory.GetShowTap()
            );
        }
        
        public override IAction OnDangerousButtonPressed(DangerousFTUEButton _button) {
            // Prevent user from just going to Profile Panel from the start
            if (_button == DangerousFTUEButton.StatusBarLogo) {
                return AreGuidedQuickGamesOver ? null : ActionFactory.CreateShowNotificationPanel(
                    TextManager.Translate("ftue_profile_not_accessible"),
                    TextManager.Translate("btnOK")
                );
            }

            // Prevent user from just going to Profile Panel from the start
            if (_button == DangerousFTUEButton.StatusBarProfile) {
                return (
                    AreGuidedQuickGamesOver ||
                    Scenes.Scenes.Instance.CurrentLevelName != "MainMenu"
                ) ? null : ActionFactory.CreateShowNotificationPanel(
                    TextManager.Translate("ftue_profile_not_accessible"),
                    TextManager.Translate("btnOK")
                );
            }

            // Prevent user from just going to the Shop from the start
            if (_button == DangerousFTUEButton.MainMenuShop) {
                int currentLevel = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().Level;
                return (
                    currentLevel >= 2
                ) ? null : ActionFactory.CreateShowNotificationPanel(
                    TextManager.Translate("ftue_shop_not_accessible"),
                    TextManager.Translate("btnOK")
                );
            }

            return null;
        }

        public override IAction OnQuickGameOpened(IScrollableScene _scrollable) {
            int gamesPlayed = TotalQuickGamesPlayed;
            // Past the free-choice round, the quick game screen gets no tutorial at all.
            if (gamesPlayed > GuidedMinigames.Count + 1) {
                return new NullAction();
            }

            // The last guided game has been played, time to unlock everything!
            if (gamesPlayed == GuidedMinigames.Count + 1) {
                return new SequencialCompositeAction(
                    new DelegateAction(CheckAddEnergy),
                    new DelegateAction(CheckUpdateGameMode)
                );
            }

            double beforeHandDelay = 2f;
            string minigame = null;
            string specificMsg = null;
            string finalMsgOrID = null;
            bool permanentMsg = true;
            bool specificGameMsg;

            // Add specific message for the first game
            if (gamesPlayed == 0) {
                minigame = FirstMinigame;
                specificMsg = "ftue_sprocket_play_specific_game";
                specificGameMsg = true;
                beforeHandDelay = 3f; // wait for Sprocket announces the game explanation
            }

            // The user has played all guided games, so they can now play anything
            if (gamesPlayed == GuidedMinigames.Count) {
                specificMsg = "ftue_sprocket_now_you_choose";
                specificGameMsg = false;
                permanentMsg = false;
            }
            // There are more guided games, so prepare them to select one
            else {
                minigame = GuidedMinigames[gamesPlayed];
                specificGameMsg = true;
            }

            // specificMsg is only set for the first game and the free-choice round. The middle
            // guided games show no mascot message because finalMsgOrID stays null.
            if (specificMsg != null) {
                if (specificGameMsg) {
                    // This always formats the shared play-specific-game text with the game's
                    // primary skill, whatever key specificMsg holds.
                    finalMsgOrID = string.Format(
                        TextManager.Translate("ftue_sprocket_play_specific_game"),
                        MinigameInfo.GetPrimarySkillPretty(minigame)
                    );
                } else {
                    finalMsgOrID = specificMsg;
                }
            }

            // Order matters here. Energy and difficulty are fixed before the guided flow starts,
            // so the player can actually start the highlighted game in skill mode.
            return new SequencialCompositeAction(
                // Make sure we have energy to play the guided games
                new DelegateAction(CheckAddEnergy),
                // Make sure we're not in relaxed mode
                new DelegateAction(CheckUpdateGameMode),
                // Give the user a coupon for the Relaxed mode if they're playing the first
                // round
                new DelegateAction(CheckGiveRelaxedModeVoucher),
                StopIfSceneChanges(
                    // Disable scrolling and force it on the first minigame
                    new PredicateBasedDecorator(
                        new DelegateAction(delegate () {
                            _scrollable.DisableScrolling();
                            ValleRia.Application.ServicesByType.GetService<IActionPackPullService>()
                                .AddPackOnce(
                                    "FreePlayMenuScene",
                                    new ScrollableSceneActions(minigame)
                                );
                        }),
                        () => minigame != null
                    ),
                    // Darken everything except the first minigame
                    new PredicateBasedDecorator(
                        ActionFactory.CreateShowBlockingOverlay(
                            FirstMinigameInList,
                            typeof(UIPanel),
                            true,
                            true,
                            false,
                            Interpolation.type.SineOut
                        ),
                        () => minigame != null
                    ),
                    // Show sprocket with specific message or default one
                    new PredicateBasedDecorator(
                        SprocketActionFactory.CreateShowTutorialSprocket(
                            finalMsgOrID,
                            specificGameMsg
                        ),
                        () => finalMsgOrID != null && !InstructionsAreVisible
                    ),
                    // Wait for Sprocket to announce the game is starting
                    new Delay(TimeSpan.FromSeconds(beforeHandDelay)),
                    // Indicate the first minigame until this round is played
                    new PredicateBasedDecorator(
                        new SequencialCompositeAction(
                            new IAction[] {
                                TutorialHandActionFactory.GetCreateHand(
                                    TutorialHand.Orientation.Right,
                                    0f,
                                    default(Vector3),
                                    null
                                ),
                                TutorialHandActionFactory.GetShowHand(
                                    minigame,
                                    0.8f,
                                    0.8f,
                                    false
                                ),
                                TutorialHandActionFactory.GetShowTap()
                            }
                        ),
                        () => (
                            gamesPlayed < GuidedMinigames.Count &&
                            !InstructionsAreVisible
                        )
                    )
                ),
                // Give the user a bit of time to read the message and then update sprocket
                // position to tell them to play it now or to play anything!
                new PredicateBasedDecorator(
                    new SequencialCompositeAction(
                        StopIfSceneChanges(
                            new Delay(TimeSpan.FromSeconds(3f))
                        ),
                        SprocketActionFactory.CreateHideTutorialSprocket(),
                        SprocketActionFactory.CreateHideTutorialBubble()
                    ),
                    () => !permanentMsg
                )
            );
        }

        public override IAction OnInstructionsOpened(string _minigame) {
            if (AreGuidedQuickGamesOver) {
                return new SequencialCompositeAction(
                    // Hide the sprocket if it's there (after they're done with the first plays)
                    SprocketActionFactory.CreateHideTutorialSprocket(),
                    SprocketActionFactory.CreateHideTutorialBubble()
                );
            }

            // The overlay is hidden and invisible blocking is set back up after a short delay.
            // Input stays blocked while the hand and mascot are cleared. The bubble is hidden both
            // before and after this on purpose.
            return new SequencialCompositeAction(
                // Hide hand and sprocket
                SprocketActionFactory.CreateHideTutorialBubble(),
                ActionFactory.CreateHideBlockingOverlay(),
                new Delay(TimeSpan.FromMilliseconds(20)),
                ActionFactory.CreateInvisibleBlocking(),
                TutorialHandActionFactory.GetHideHand(),
                SprocketActionFactory.CreateHideTutorialSprocket(),
                SprocketActionFactory.CreateHideTutorialBubble()
            );
        }

        public override IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode) {
            if (_mode != PlaySessionMode.QuickGame) {
                return ActionFactory.CreateHideBlockingOverlay();
            }

            // The 3rd minigame was played, so the next one to be played will be Relaxed Skilled
            if (AboutToPlayRelaxedMode) {
                return StopIfSceneChanges(
                    // Remove existing transparency if needed
                    ActionFactory.CreateHideBlockingOverlay(),
                    // Show overlay underneath this hand but hide hand while its moving to the next button
                    ActionFactory.CreateInvisibleBlocking(),
                    // Give the user some time to read instructions
                    new Delay(0.6),
                    // Show the hand pointing at the main difficulty mode button (Skilled Games)
                    new ConcurrentCompositeAction(
                        TutorialHandActionFactory.GetCreateHand(
                            TutorialHand.Orientation.Left,
                            0f,
                            default(Vector3),
                            null
                        ),
                        TutorialHandActionFactory.GetShowHand(
                            "gameModeButton",
                            0.7f,
                            0f,
                            false,
                            null,
                            0.1f
                        )
                    ),
                    // Transparency only on the difficulty mode button
                    ActionFactory.CreateHideBlockingOverlay(),
                    GetTransparentBlock("gameModeButton"),
                    TutorialHandActionFactory.GetShowTap(0.1, 0, null)
                );
            }

            // Showing now the end of the tutorial and from now on it all will refer to learning
            // about the different things in the game instead of just go wild and play games
            if (!AreGuidedQuickGamesOver) {
                return StopIfSceneChanges(
                    // Remove existing transparency if needed
                    ActionFactory.CreateHideBlockingOverlay(),
                    GetTransparentBlock("play_btn"),
                    new Delay(TimeSpan.FromSeconds(2f)),
                    TutorialHandActionFactory.GetCreateHand(
                        TutorialHand.Orientation.Left,
                        0f,
                        default(Vector3),
                        null
                    ),
                    TutorialHandActionFactory.GetShowHand("play_btn", 0.2f),
                    TutorialHandActionFactory.GetShowTap()
                );
            }

            // For the rest of the games, do not show anything
            return new NullAction();
        }

        /// <summary>
        /// In the relaxed round, tapping Relaxed moves the hand on to play.
        /// </summary>
        public override IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode) {
            // Relaxed mode is the mode to be played, and it's the mode the user clicked on
            if (AboutToPlayRelaxedMode && _mode == PlayDifficultyType.Relaxed) {
                return StopIfSceneChanges(
                    // Do not show overlays
                    ActionFactory.CreateHideBlockingOverlay(),
                    // Hide tutorial hand
                    TutorialHandActionFactory.GetHideHand(),
                    // Darken all but play button
                    GetTransparentBlock("play_btn"),
                    TutorialHandActionFactory.GetCreateHand(
                        TutorialHand.Orientation.Left,
                        0f,
                        default(Vector3),
                        null
                    ),
                    TutorialHandActionFactory.GetShowHand(
                        "play_btn",
                        0.2f,
                        0f,
                        false,
                        null,
                        0.1f
                    ),
                    TutorialHandActionFactory.GetShowTap()
                );
            }

            // Relaxed mode is the mode to be played, but the user chose a different mode
            if (AboutToPlayRelaxedMode && _mode != PlayDifficultyType.Relaxed) {
                ValleRia.Application.ServicesByType.GetService<IPlayDifficultyTypeProvider>()
                    .CurrentPlayDifficultyType = PlayDifficultyType.Relaxed;
            }

            // For any other mode, nothing to do
            return new NullAction();
        }

        public override IAction OnPetbotPanelOpened() {
            // This shows only once, and only if the tutorial bot resource is owned.
            if (GetFlag(TutorialSection.PetbotPanelPrompt) ||
                    !UserOwnsPetbotForTutorial) {
                return new NullAction();
            }

            // Sloth button info
            float[] slotDimensions = Vars.i.GetFloatArray(
                "petbot_panel_sloth_btn_overlay_dimensions"
            );

            return new SequencialCompositeAction(
                new SequencialCompositeAction(
                    // show explanation panel and very limited highlighting of the excluded button
                    TutorialHandActionFactory.GetHideHand(),
                    ActionFactory.CreateUpdateTutorialFlag(TutorialSection.PetbotPanelPrompt),
                    ActionFactory.CreateHideBlockingOverlay(),
                    SprocketActionFactory.CreateHideTutorialSprocket(),
                    // Announce Petbots
                    new Delay(1.5),
                    new ConcurrentCompositeAction(
                        SprocketActionFactory.CreateShowTutorialSprocket(
                            "tutorial_petbots_intro",
                            false
                        ),
                        StopIfSceneChanges(
                            ActionFactory.CreateTempInvisibleBlocking(
                                TimeSpan.FromSeconds(1)
                            ),
                            ActionFactory.CreateHideBlockingOverlay(),
                            // Highlight the petbot slot button
                            ActionFactory.CreateShowBlockingOverlay(
                                "PetbotPanel_petbotSelection-TimeExtraSecondsEnd",
                                TimeSpan.Zero,
                                Interpolation.type.SineOut,
                                true,
                                1f,
                                slotDimensions[0], // x pos
                                slotDimensions[1], // y pos
                                slotDimensions[2], // width
                                slotDimensions[3], // height
                                slotDimensions[4], // rot
                                slotDimensions[5] // y offset
                            )
                        )
                    )
                ),
                StopIfSceneChanges(
                    SameSceneOnlySequencialAction.InitialSceneCalculationPoint.OnCreation,
                    // Indicate the sloth button
                    new Delay(3f),
                    TutorialHandActionFactory.GetCreateHand(
                        TutorialHand.Orientation.Right,
                        0f,
                        default(Vector3),
                        null
                    ),
                    TutorialHandActionFactory.GetShowHand(
                        "PetbotPanel_petbotSelection-TimeExtraSecondsEnd",
                        0.52f, // hand x pos
                        0.45f, // hand y pos
                        false
                    ),
                    TutorialHandActionFactory.GetShowTap()
                )
            );
        }

        public override IAction GetPetbotUnlockTutorial() {
            return new SequencialCompositeAction(
                // Default hand is being used, so let's hide it first
                TutorialHandActionFactory.GetHideHand(),
                ActionFactory.CreateHideBlockingOverlay(),
                StopIfSceneChanges(
                    // highlight area overlapping petbot in middle of the screen and overlap
                    // with upgrade button
                    ActionFactory.CreateShowBlockingOverlay(
                        "upgrade_btn",
                        TimeSpan.Zero,
                        Interpolation.type.SineOut,
                        true,
                        1f,
                        0f, // x pos
                        0f, // y pos
                        0f, // width
                        0f, // height
                        0f, // rot
                        -2f // y offset
                    ),
                    SprocketActionFactory.CreateShowTutorialSprocket(
                        "tutorial_petbots_unlock",
                        false
                    ),
                    TutorialHandActionFactory.GetCreateHand(
                        TutorialHand.Orientation.Right,
                        0f,
                        default(Vector3),
                        null
                    ),
                    TutorialHandActionFactory.GetShowHand("upgrade_btn"),
                    TutorialHandActionFactory.GetShowTap()
                )
            );
        }

        public override IAction GetPetbotInventoryTutorial() {
            return new SequencialCompositeAction(
                // Specific message should already have been cleared
                SprocketActionFactory.CreateHideTutorialBubble(),
                // Default hand is being used, so let's hide it first
                TutorialHandActionFactory.GetHideHand(),
                ActionFactory.CreateHideBlockingOverlay(),
                StopIfSceneChangesWithClearAction(
                    ActionFactory.CreateHideBlockingOverlay(),
                    // highlight the equip button
                    GetTransparentBlock("equip_btn"),
                    SprocketActionFactory.CreateHideTutorialSprocket(),
                    new Delay(1.5),
                    SprocketActionFactory.CreateShowTutorialSprocket(
                        "tutorial_petbots_inventory1",
                        false
                    ),
                    new Delay(1f),
                    TutorialHandActionFactory.GetCreateHand(
                        TutorialHand.Orientation.Right,
                        0f,
                        default(Vector3),
                        null
                    ),
                    new Delay(2f),
                    TutorialHandActionFactory.GetShowHand("equip_btn"),
                    TutorialHandActionFactory.GetShowTap()
                )
            );
        }

        public override IAction GetPetbotOutro() {
            // Depending on the delay of the popup, the user can be already in instructions for
            // the second minigame
            string msg = (TotalQuickGamesPlayed == 1) ? string.Format(
                TextManager.Translate("tutorial_petbots_outro"),
                MinigameInfo.GetPrimarySkillPretty(SecondMinigame)
            ) : TextManager.Translate(
                "tutorial_petbots_outro_delayed"
            );

            return new SequencialCompositeAction(
                // Specific message should already have been cleared
                SprocketActionFactory.CreateHideTutorialBubble(),
                // Hide overlay if this was triggered by returning from a minigame
                ActionFactory.CreateHideBlockingOverlay(),
                TutorialHandActionFactory.GetHideHand(),
                ActionFactory.CreateInvisibleBlocking(),
                SprocketActionFactory.CreateHideTutorialSprocket(),
                new Delay(1f),
                SprocketActionFactory.CreateShowTutorialSprocket(msg, true),
                ActionFactory.CreateHideBlockingOverlay(),
                // Give a bit of room to close the dialog before changing scenes
                ActionFactory.CreateTempInvisibleBlocking(TimeSpan.FromSeconds(5)),
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.PetbotOutro),
                ActionFactory.CreateOpenScene("FreePlayMenuScene")
            );
        }

        public override IAction OnPetbotPromoWillShow(
            PetbotPromoPanel.Variant _variant,
            PerkRewardInfo _reward
        ) {
            // Only do this for first upgrade
            if (_variant != PetbotPromoPanel.Variant.JustUnlocked) {
                return new NullAction();
            }

            if (PetbotPromoTutorialComplete) {
                return new NullAction();
            }
            
            // This only blocks input and waits for the panel to scale. The hand is added later by
            // OnPetbotPromoShown.
            return new SequencialCompositeAction(
                // Prepare blocking, hand will be moved by the event when the panel is visible
                ActionFactory.CreateInvisibleBlocking(),
                // Wait a bit for the container to re-scale
                new Delay(2f),
                ActionFactory.CreateHideBlockingOverlay()
            );
        }

        public override IAction OnPetbotPromoShown(
            PetbotPromoPanel.Variant _variant,
            PerkRewardInfo _reward
        ) {
            // Only do this for first upgrade
            if (_variant != PetbotPromoPanel.Variant.JustUnlocked) {
                return new NullAction();
            }

            if (PetbotPromoTutorialComplete) {
                return new NullAction();
            }

            // The flag is set before the delay, so leaving during the wait still marks the promo
            // as seen.
            return StopIfSceneChanges(
                // Highlight the OK button
                GetTransparentBlock("btn_ok"),
                // Do not tell again
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.PetbotPromo),
                // Small delay before triggering the hand
                ActionFactory.CreateDelay(TimeSpan.FromSeconds(4)),
                new PredicateBasedDecorator(
                    new SequencialCompositeAction(
                        TutorialHandActionFactory.GetCreateHand(
                            TutorialHand.Orientation.Right,
                            0f,
                            default(Vector3),
                            null
                        ),
                        TutorialHandActionFactory.GetShowHand(
                            "btn_ok",
                            0.7f
                        ),
                        TutorialHandActionFactory.GetShowTap()
                    ),
                    () => PetbotPromoPanelIsVisible
                )
            );
        }

        public override IAction OnPetbotPromoClosing(
            PetbotPromoPanel.Variant _variant,
            PerkRewardInfo _reward
        ) {
            if (_variant != PetbotPromoPanel.Variant.JustUnlocked) {
                return new NullAction();
            }
            // The bot access tutorial runs only when closing the rank-1 reward for this specific
            // perk.
            if (_reward.PerkID != "TimeExtraSecondsEnd" ||
                    _reward.Rank != 1) {
                return new NullAction();
            }

            return GetPetbotAccessTutorial();
        }

        public override IAction OnSingleGameResultsWillBegin(
            IPlaySessionInfoProvider _sessionInfo,
            GameResultInfo _results
        ) {
            // FTUE manages when to set blocking overlay to invisible, just disable it until
            // we're done with all the tutorial rounds
            if (TotalQuickGamesPlayed >= GuidedMinigames.Count + 1) {
                return new NullAction();
            }

            return ActionFactory.CreateInvisibleBlocking();
        }

        public override IAction OnSingleGameResults(
            IPlaySessionInfoProvider _sessionInfo,
            GameResultInfo _results
        ) {
            // Tutorial around relaxed mode instructing Sprocket to follow with an upsell
            if (AboutToPlayRelaxedMode) {
                return new SequencialCompositeAction(
                    ActionFactory.CreateHideBlockingOverlay(),
                    GetRelaxedModeTrial()
                );
            }

            // First level up tutorial
            if (ShouldShowFirstLevelUp(_sessionInfo, _results)) {
                return GetShowFirstLevelUp();
            }

            // Ask for notifications after 6th round
            if (TotalQuickGamesPlayed == 6) {
                return GetAskForNotifications();
            }

            // Ask for notifications after 10th round
            if (TotalQuickGamesPlayed == 10) {
                return GetAskForNotifications();
            }

            // Tooltip tutorial after 1st game is played and only if it hasn't been played already
            if (TotalQuickGamesPlayed >= 1 &&
                    !GetFlag(TutorialSection.Tooltip)) {
                return GetTooltipTutorial();
            }

            // Don't activate the tutorial
            return new NullAction();
        }

        public override IAction OnLevelUpRewardCollected(
            int _level,
            IPlaySessionInfoProvider _sessionInfo
        ) {
            // First level up tutorial
            if (_sessionInfo.SessionMode == PlaySessionMode.QuickGame &&
                    _level == 2) {
                return new SequencialCompositeAction(
                    TutorialHandActionFactory.GetHideHand(),
                    ActionFactory.CreateHideBlockingOverlay(),
                    ActionFactory.CreateOpenScene(
                        "FreePlayMenuScene"
                    )
                );
            }
            
            // Don't activate the tutorial
            return new NullAction();
        }

        public override IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo) {
            // After the relaxed round, this only points at back when no other panel covers the
            // results.
            if (_sessionInfo.SessionMode == PlaySessionMode.QuickGame &&
                    JustPlayedRelaxedMode && NoPanelIsOpen) {
                return GetFocusOnResultsBackBtn();
            }
            
            // Don't activate the tutorial
            return new NullAction();
        }

        public override IAction OnLuckySpinPanelOpened() {
            // Only show this event once
            if (GetFlag(TutorialSection.LuckySpin)) {
                return new NullAction();
            }

            return new SequencialCompositeAction(
                ActionFactory.CreateInvisibleBlocking(),
                SprocketActionFactory.CreateShowTutorialSprocket(
                    "tutorial_lucky_spin",
                    false
                ),
                new Delay(TimeSpan.FromSeconds(5)),
                SprocketActionFactory.CreateHideTutorialSprocket(),
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.LuckySpin),
                ActionFactory.CreateHideBlockingOverlay()
            );
        }

        public override bool ShouldShowGameModeChangeBtnInInstructions() {
            // Only show game mode change dropdown in instructions from round 3 onwards
            // (relaxed mode)
            return TotalQuickGamesPlayed >= 3;
        }

        public override bool ShouldShowFirstLevelUp(
            IPlaySessionInfoProvider _sessionInfo,
            GameResultInfo _results
        ) {
            // The first level-up tutorial is tied to the 4th completed game (the relaxed round)
            // and needs a finished session that gained a level.
            return (
                _results.HasNewLevel &&
                _sessionInfo.CurrentState == PlaySessionState.Complete &&
                TotalQuickGamesPlayed == 4
            );
        }

        private IAction GetRelaxedModeTrial() {
            ShopPanelActions actionPack = new ShopPanelActions();

            // Hightlight the Trial button and show the finger
            actionPack.OnReady = StopIfSceneChanges(
                // Wait for the panel to finish fading in
                new Delay(TimeSpan.FromMilliseconds(100)),
                GetTransparentBlock("trial_btn"),
                ActionFactory.CreateDelay(TimeSpan.FromSeconds(3f)),
                TutorialHandActionFactory.GetCreateHand(
                    TutorialHand.Orientation.Right,
                    0f,
                    default(Vector3),
                    null
                ),
                TutorialHandActionFactory.GetShowHand(
                    "trial_btn",
                    0.7f
                ),
                TutorialHandActionFactory.GetShowTap()
            );

            return new SequencialCompositeAction(
                ActionFactory.CreateInvisibleBlocking(),
                SprocketActionFactory.HideSprocketNow(),
                new Delay(3f),
                SprocketActionFactory.CreateShowTutorialSprocket(
                    "ftue_sprocket_try_relaxed_mode",
                    false
                ),
                StandardActionFactory.CreateDelay(TimeSpan.FromSeconds(3.5)),
                SprocketActionFactory.CreateHideTutorialSprocket(),
                ActionFactory.CreateHideBlockingOverlay(),
                ShopActionFactory.CreateShowRelaxedUpsellPanel(
                    RelaxedUpsellPanel.UpsellFocus.Trial,
                    null,
                    null,
                    null,
                    new SequencialCompositeAction(
                        ActionFactory.GetAddVoucher(GameFeature.RelaxedMode),
                        ActionFactory.CreateOpenScene(
                            "FreePlayMenuScene"
                        )
                    ),
                    "auto",
                    actionPack
                )
            );
        }

        private IAction GetFocusOnResultsBackBtn() {
            return StopIfSceneChanges(
                // Remove existing transparency if needed
                ActionFactory.CreateHideBlockingOverlay(),
                GetTransparentBlock("Arrow"),
                TutorialHandActionFactory.GetCreateHand(
                    TutorialHand.Orientation.Right,
                    0f,
                    default(Vector3),
                    null
                ),
                TutorialHandActionFactory.GetShowHand("Arrow", 0.4f),
                TutorialHandActionFactory.GetShowTap()
            );
        }

        private IAction GetTooltipTutorial() {
            return new SequencialCompositeAction(
                // Make sure the sprocket is hidden
                SprocketActionFactory.HideSprocket(),
                ActionFactory.CreateHideBlockingOverlay(),
                // Focus on the tooltip
                GetTransparentBlock("TooltipHook_difficulty"),
                new Delay(0.7),
                // Display sprocket
                SprocketActionFactory.CreateShowTutorialSprocket(
                    "ftue_sprocket_tooltips1",
                    false
                ),
                // Direct finger to tooltip
                TutorialHandActionFactory.GetCreateHand(
                    TutorialHand.Orientation.Right,
                    0f,
                    default(Vector3),
                    null
                ),
                TutorialHandActionFactory.GetShowHand(
                    "TooltipHook_difficulty",
                    0.4f,
                    0.5f,
                    false
                ),
                TutorialHandActionFactory.GetShowTap(),
                ActionFactory.CreateUpdateTutorialFlag(TutorialSection.Tooltip),
                new DelegateAction(delegate () {
                    // Once the tooltip is opened, hide the hand
                    EventReceiver<TooltipCreated>.ListenOnce(
                        TooltipMgr.Instance,
                        delegate(TooltipCreated _event) {
                            StopIfSceneChanges(
                                TutorialHandActionFactory.GetHideHandInstantly(),
                                SprocketActionFactory.CreateHideTutorialSprocket()
                            ).Execute();
                        }
                    );

                    // Once the tooltip is closed, finish the Tooltip tutorial
                    EventReceiver<TooltipDestroyed>.ListenOnce(
                        TooltipMgr.Instance,
                        delegate(TooltipDestroyed _event) {
                            StopIfSceneChanges(
                                SameSceneOnlySequencialAction
                                    .InitialSceneCalculationPoint
                                    .OnCreation,
                                SprocketActionFactory.CreateShowTutorialSprocket(
                                    "ftue_sprocket_tooltips2",
                                    false
                                ),
                                new Delay(3.5),
                                new ConcurrentCompositeAction(
                                    SprocketActionFactory.CreateHideTutorialSprocket(),
                                    ActionFactory.CreateHideBlockingOverlay()
                                ),
                                ActionFactory.CreateOpenScene(
                                    "FreePlayMenuScene"
                                )
                            ).Execute();
                        }
                    );
                })
            );
        }

        private IAction GetAskForNotifications() {
            return new DelegateAction(delegate () {
                ValleRia.Application.ServicesByType
                    .GetService<NotificationsRegistrationHelper>().Check(
                        NotificationsRegistrationHelper.RegistrationPoint.Forced
                    );
            });
        }

        private IAction GetShowFirstLevelUp() {
            // levelReward is fixed at 2, so the branch below always runs.
            int levelReward = 2;
            IAction levelUpPanel = new NullAction();
            
            if (levelReward == 2) {
                // Levelup reward centered at the bubble rain
                levelUpPanel = new SequencialCompositeAction(
                    // Wait for the sprocket greeting
                    StopIfSceneChanges(
                        new Delay(3f),
                        // Pointer should now be directed to continue onto level up popup
                        TutorialHandActionFactory.GetCreateHand(
                            TutorialHand.Orientation.Right,
                            0f,
                            default(Vector3),
                            null
                        ),
                        TutorialHandActionFactory.GetShowHand("btnOk", 0.8f),
                        TutorialHandActionFactory.GetShowTap(0d)
                    )
                );
            }

            // The level-up runs first as its own step, outside levelUpPanel, because the scene may
            // switch during the stats animation.
            return new SequencialCompositeAction(
                // The Scene may switch to SkillGameSummaryPanel while the stats animate so it's
                // better to do as follows rather than include inside levelUpPanel
                ActionFactory.CreateShowLevelUp(
                    levelReward
                ),
                levelUpPanel
            );
        }

        private IAction GetPetbotAccessTutorial() {
            return new SequencialCompositeAction(
                ActionFactory.CreateSetActionPackOnce(
                    "ProfilePanel",
                    new PanelActions() {
                        OnInit = new SequencialCompositeAction(
                            SprocketActionFactory.CreateHideTutorialSprocket(),
                            // Default hand is being used, so let's hide it first
                            TutorialHandActionFactory.GetHideHandInstantly()
                        ),
                        OnReady = new SequencialCompositeAction(
                            ActionFactory.CreateHideBlockingOverlay(),
                            StopIfSceneChanges(
                                // Hide hand's transparency
                                ActionFactory.CreateInvisibleBlocking(),
                                new Delay(TimeSpan.FromMilliseconds(50)),
                                ActionFactory.CreateHideBlockingOverlay(),
                                // highlight Perks btn
                                ActionFactory.CreateShowBlockingOverlay(
                                    "perks_btn",
                                    typeof(UIButton),
                                    true,
                                    true,
                                    false,
                                    Interpolation.type.SineOut
                                ),
                                TutorialHandActionFactory.GetCreateHand(
                                    TutorialHand.Orientation.Right,
                                    0f,
                                    default(Vector3),
                                    null
                                ),
                                TutorialHandActionFactory.GetShowHand(
                                    "perks_btn",
                                    0.8f,
                                    0f,
                                    false,
                                    null,
                                    0.1f
                                ),
                                TutorialHandActionFactory.GetShowTap(0d)
                            )
                        )
                    }
                ),
                TutorialHandActionFactory.GetHideHandInstantly(),
                ActionFactory.CreateHideBlockingOverlay(),
                ActionFactory.CreateInvisibleBlocking(),
                SprocketActionFactory.CreateShowTutorialSprocket(
                    "ftue_sprocket_introduce_petbots",
                    false
                ),
                // Give sprocket some time to wrap up the explanation
                new Delay(TimeSpan.FromSeconds(3)),
                new ConcurrentCompositeAction(
                    new SequencialCompositeAction(
                        // Stop transparency and show overlay and hand for a few seconds
                        ActionFactory.CreateHideBlockingOverlay(),
                        GetFocusOnProfileButton(),
                        TutorialHandActionFactory.GetCreateHand(
                            TutorialHand.Orientation.Right,
                            0f,
                            default(Vector3),
                            null
                        ),
                        TutorialHandActionFactory.GetShowHand(
                            "PlayerFrameSprite",
                            0.6f,
                            0.1f,
                            false,
                            null,
                            0.1f
                        ),
                        TutorialHandActionFactory.GetShowTap(0d)
                    )
                )
            );
        }

        public static IAction GetFocusOnProfileButton() {
            // Focus on the profile button in the status bar
            float[] focusDimensions = Vars.i.GetFloatArray(
                "profile_btn_overlay_dimensions"
            );

            return ActionFactory.CreateShowBlockingOverlay(
                "PlayerFrameSprite",
                TimeSpan.Zero,
                Interpolation.type.SineOut,
                true,
                1f,
                focusDimensions[0], // x pos
                focusDimensions[1], // y pos
                focusDimensions[2], // width
                focusDimensions[3], // height
                focusDimensions[4], // rot
                focusDimensions[5] // y offset
            );
        }

        public static IAction GetFocusOnLuckySpinButton() {
            // Focus on the lucky spin wheel
            return ActionFactory.CreateShowBlockingOverlay(
                "wheel",
                typeof(UISprite),
                true,
                true,
                true,
                Interpolation.type.SineOut
            );
        }

        private void CheckAddEnergy() {
            // The diff is the guided games
            int guidedLeft = TotalQuickGamesPlayed;
            // Bail out once every guided game plus the free-choice round is done; from that point
            // energy is never topped up.
            if (guidedLeft >= GuidedMinigames.Count + 1) {
                return;
            }

            // Get current energy values
            IEnergyMgr energyMgr = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>();
            int max = energyMgr.MaxEnergy;
            
            // Check missing energy to reach max and also to play the guided games
            int energyToFill = (max - guidedLeft) - energyMgr.Energy;
            if (energyToFill > 0) {
                energyMgr.Add(energyToFill);
            }
        }

        private void CheckUpdateGameMode() {
            IPlayDifficultyTypeProvider difficultyProv =
                ValleRia.Application.ServicesByType
                    .GetService<IPlayDifficultyTypeProvider>();

            // Relaxed is forced only inside the relaxed round (see above). Before and after it,
            // and in the first guided rounds, the difficulty is reset to skill based. From 5 games
            // on, the player's choice is left as is.
            if (AboutToPlayRelaxedMode || JustPlayedRelaxedMode) {
                // Make sure is back to Skilled mode
                difficultyProv.CurrentPlayDifficultyType = PlayDifficultyType.SkillBased;
            } else if (TotalQuickGamesPlayed < 4) {
                // Force play mode in the minigame selection rounds wherever required
                difficultyProv.CurrentPlayDifficultyType = PlayDifficultyType.SkillBased;
            }
        }

        /// <summary>
        /// This is 3 during the relaxed round, before its results count it. It is also 3 while its
        /// results show, before the count rises.
        /// </summary>
        private bool AboutToPlayRelaxedMode {
            get { return TotalQuickGamesPlayed == 3; }
        }

        private bool JustPlayedRelaxedMode {
            get {
                return TotalQuickGamesPlayed == 4;
            }
        }

        private bool NoPanelIsOpen {
            get { return GenericPanelMgr.TotalOpenPanels == 0; }
        }

        private void CheckGiveRelaxedModeVoucher() {
            // Only give the free voucher when about to play relaxed mode
            if (!AboutToPlayRelaxedMode) {
                return;
            }

            // The voucher is added only if none is held, so reopening the list does not stack
            // vouchers.
            ActionFactory.GetAddVoucherIfNone(
                GameFeature.RelaxedMode
            ).Execute();
        }

        #region Properties

        public override bool AreGuidedQuickGamesOver {
            // This is true once every guided game is done, including the free-choice round. An
            // empty guided list makes it true straight away.
            get { return TotalQuickGamesPlayed >= GuidedMinigames.Count; }
        }

        private bool PetbotPromoTutorialComplete {
            get { return GetFlag(TutorialSection.PetbotPromo); }
        }

        #endregion

        #region Shorthands

        private ITutorialMgr GetTutorialMgr() {
            return ValleRia.Application.ServicesByType.GetService<ITutorialMgr>();
        }
        
        private bool GetFlag(TutorialSection _section) {
            return GetTutorialMgr().GetFlag(_section);
        }

        private IAction GetTransparentBlock(string _item) {
            return ActionFactory.CreateShowBlockingOverlay(
                _item,
                true,
                true,
                Interpolation.type.SineOut
            );
        }

        private IList<String> GuidedMinigames {
            get { return FTUEConsts.GuidedMinigames; }
        }

        /// <summary>
        /// This wraps actions so the rest stop if the scene or modal state changes. The calc point
        /// sets when the starting scene is captured.
        /// </summary>
        private SameSceneOnlySequencialAction StopIfSceneChanges(
            SameSceneOnlySequencialAction.InitialSceneCalculationPoint _calcPoint,
            params IAction[] _actions
        ) {
            return new SameSceneOnlySequencialAction(
                ZENLALIA.Scenes.Scenes.Instance,
                new ModalPanelProvider(),
                _calcPoint,
                _actions
            );
        }

        private SameSceneOnlySequencialAction StopIfSceneChanges(params IAction[] _actions) {
            return StopIfSceneChanges(
                SameSceneOnlySequencialAction.InitialSceneCalculationPoint.OnExecution,
                _actions
            );
        }

        private SameSceneOnlySequencialAction StopIfSceneChangesWithClearAction(
            IAction _clearAction,
            params IAction[] _actions
        ) {
            SameSceneOnlySequencialAction action = StopIfSceneChanges(
                SameSceneOnlySequencialAction.InitialSceneCalculationPoint.OnExecution,
                _actions
            );
            action.SetClearAction(_clearAction);
            return action;
        }

        private String FirstMinigameInList {
            get {
                // This assumes the ordered quick game list is not empty; index 0 throws otherwise.
                return ZENLALIALumHelper.Instance.GetQuickGameMinigamesOrdered()[0];
            }
        }

        private String FirstMinigame {
            // FirstMinigame and SecondMinigame need the guided list to hold at least one and two
            // entries.
            get { return GuidedMinigames[0]; }
        }

        private String SecondMinigame {
            get { return GuidedMinigames[1]; }
        }

        private String ThirdMinigame {
            get { return GuidedMinigames[2]; }
        }

        private int TotalQuickGamesPlayed {
            get {
                // The tutorial stage is derived entirely from this stored count of completed quick
                // sessions.
                return ValleRia.Application.ServicesByType
                    .GetService<IHistoricalMetricsProvider>().QuickGameSessionsComplete;
            }
        }

        private bool InstructionsAreVisible {
            // This looks the object up by name in the scene each time it is read, so renaming the
            // object breaks the check.
            get { return GameObject.Find("MinigameInstructions") != null; }
        }

        private bool PetbotPromoPanelIsVisible {
            get { return GameObject.Find("PetbotPromoPanel") != null; }
        }

        private bool UserOwnsPetbotForTutorial {
            get {
                return Luminus.Instance.UserHasResource(FTUEConsts.TUTORIAL_PETBOT_FULL_ID);
            }
        }
        #endregion
    }
}
