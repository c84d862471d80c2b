/*
 * Declares the tutorial and guided-flow contracts together with the enums they take. IFTUEProvider
 * and IGuidedGameFlow expose hooks named after menu, instructions, results, petbot and lucky spin
 * moments, and each hook returns an IAction; a few bool queries sit alongside them.
 * IActionPackPullService stores action packs under a client string. ITutorialInfoProvider,
 * IFlagMgr and ITutorialStateStorage read and set boolean flags by string or by TutorialSection.
 * DangerousFTUEButton and TutorialSection are the typed arguments for OnDangerousButtonPressed and
 * for the flag overloads.
 */
namespace ZENLALIA.Flow
{
    /// <summary>
    /// Typed argument for OnDangerousButtonPressed in both IFTUEProvider and IGuidedGameFlow. Its
    /// four members name main-menu and status-bar buttons.
    /// </summary>
    public enum DangerousFTUEButton
    {
        MainMenuProfile,
        MainMenuShop,
        StatusBarProfile,
        StatusBarLogo
    }

    /// <summary>
    /// Members take the values 0 to 13 in declaration order, so NothingSignificant is also the
    /// value of an unset field. Inserting a member shifts every later value.
    /// </summary>
    public enum ImportantResultAttribute
    {
        NothingSignificant,
        FirstTimeDecent,
        FirstTimeGreat,
        FirstTimeAmazing,
        AnyTimeDecent,
        AnyTimeGreat,
        AnyTimeAmazing,
        Score,
        FirstInsaneRound,
        InsaneRound,
        SkillRank,
        SkillTrainedSignificantlyWell,
        SkillsTrainedEquallyWell,
        AllInsane
    }

    public enum ImportantResultParam
    {
        SkillTrainedWell,
        SkillsTrainedWell
    }

    /// <summary>
    /// Keeps action packs keyed by a client string. The AddPack overloads differ only in whether an
    /// int use count is passed, and AddPackOnce is a separate entry point. GetActionPackUses reads
    /// an int back for a client, and RemovePack returns a bool.
    /// </summary>
    public interface IActionPackPullService
    {
        void AddPack(string _client, IActionPack _pack, int _uses);
        void AddPack(string _client, IActionPack _pack);
        void AddPackOnce(string _client, IActionPack _pack);
        bool RemovePack(string _client);
        IActionPack GetActionPack(string _client);
        IActionPack GetActionPack(string _client, IActionPack _fallback);
        /// <summary>
        /// The generic lookups let the caller state the expected pack type, and T must implement
        /// IActionPack. The overload with _fallback takes a plain IActionPack rather than a T.
        /// </summary>
        T GetActionPack<T>(string _client) where T : IActionPack;
        T GetActionPack<T>(string _client, IActionPack _fallback) where T: IActionPack;
        int GetActionPackUses(string _client);
    }

    /// <summary>
    /// Builds IAction instances for the results-screen buttons. The Create methods take no
    /// arguments, so anything they depend on comes from the ButtonActionFactoryConfig passed to
    /// SetButtonActionConfig or from the implementation's own state.
    /// </summary>
    public interface IResultsButtonActionFactory
    {
        ValleRia.Actions.IAction CreateBackBtnAction();
        ValleRia.Actions.IAction CreateForwardBtnAction();
        ValleRia.Actions.IAction CreateFinalButtonAction();
        ValleRia.Actions.IAction CreateForwardBtnAttributesAction();
        ValleRia.Actions.IAction CreateFinalButtonAttrAction();
        ValleRia.Actions.IAction CreateAbortBtnAction();
        void SetButtonActionConfig(ButtonActionFactoryConfig _config);
    }

    /// <summary>
    /// Hooks for first-run tutorial moments. Unlike IGuidedGameFlow, it has
    /// OnMainMenuSprocketGreetingComplete, OnPetbotPromoWillShow, the petbot tutorial getters, and
    /// an OnLevelUpRewardCollected that also takes session info. It adds bool queries for the
    /// instructions mode button and for the first level-up.
    /// </summary>
    public interface IFTUEProvider
    {
        ValleRia.Actions.IAction OnMainMenuReady();
        ValleRia.Actions.IAction OnMainMenuSprocketGreetingComplete(MainMenuPlayPanel _panel);
        ValleRia.Actions.IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel);
        ValleRia.Actions.IAction OnDangerousButtonPressed(DangerousFTUEButton _button);

        ValleRia.Actions.IAction OnQuickGameOpened(IScrollableScene _scrollable);

        ValleRia.Actions.IAction OnInstructionsOpened(string _minigame);
        ValleRia.Actions.IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode);
        ValleRia.Actions.IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode);

        ValleRia.Actions.IAction OnPetbotPanelOpened();
        ValleRia.Actions.IAction GetPetbotUnlockTutorial();
        ValleRia.Actions.IAction GetPetbotInventoryTutorial();
        ValleRia.Actions.IAction GetPetbotOutro();
        ValleRia.Actions.IAction OnPetbotPromoWillShow(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);
        ValleRia.Actions.IAction OnPetbotPromoShown(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);
        ValleRia.Actions.IAction OnPetbotPromoClosing(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);
        ValleRia.Actions.IAction OnSingleGameResultsWillBegin(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);
        ValleRia.Actions.IAction OnSingleGameResults(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);
        
        ValleRia.Actions.IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo);
        ValleRia.Actions.IAction OnLevelUpRewardCollected(int _level, IPlaySessionInfoProvider _sessionInfo);
		ValleRia.Actions.IAction OnLuckySpinPanelOpened();

        /// <summary>
        /// ShouldShowFirstLevelUp takes the same session info and result pair as the results hooks
        /// above.
        /// </summary>
        bool ShouldShowGameModeChangeBtnInInstructions();
        bool ShouldShowFirstLevelUp(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);
        bool AreGuidedQuickGamesOver { get; }
    }

    /// <summary>
    /// Guided-flow hooks that mirror most of IFTUEProvider and add session-level events.
    /// OnSessionComplete receives a default IAction together with the mode, and
    /// OnCompositeGameResults takes a list of GameResultInfo. Further hooks cover the shop
    /// duplicator button, minigame focus in quick game, and petbot info, unlock and inventory
    /// events.
    /// </summary>
    public interface IGuidedGameFlow
    {
        ValleRia.Actions.IAction OnMainMenuReady();

        ValleRia.Actions.IAction OnMainMenuAnimsComplete(MainMenuPlayPanel _panel);
        
        ValleRia.Actions.IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel);
        
        ValleRia.Actions.IAction OnDangerousButtonPressed(DangerousFTUEButton _button);

		ValleRia.Actions.IAction OnQuickGameOpened(IScrollableScene _scrollable);

		ValleRia.Actions.IAction OnInstructionsOpened(string _minigame);
        
		ValleRia.Actions.IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode);

		ValleRia.Actions.IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode);
        
        /// <summary>
        /// The _defaultAction argument is an IAction that the implementation may return or replace;
        /// the signature does not fix which.
        /// </summary>
        ValleRia.Actions.IAction OnSessionComplete(PlaySessionMode _sessionMode, ValleRia.Actions.IAction _defaultAction);
        
        ValleRia.Actions.IAction OnReadyForDuplicatorBtnPressedInShop();

        ValleRia.Actions.IAction OnQuickGameMinigameFocus(string _minigame);

        ValleRia.Actions.IAction OnSingleGameResultsWillBegin(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);

        ValleRia.Actions.IAction OnSingleGameResults(
            IPlaySessionInfoProvider            _sessionInfo, 
            GameResultInfo                      _results);

        ValleRia.Actions.IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo);

        ValleRia.Actions.IAction OnCompositeGameResults(
            IPlaySessionInfoProvider            _sessionInfo, 
            System.Collections.Generic.IList<GameResultInfo>     _results);

        ValleRia.Actions.IAction OnFBConnectInDailyBoostUpsellSuccess();
        
        /// <summary>
        /// Takes only the level, whereas the IFTUEProvider version also takes session info, so a
        /// class implementing both interfaces needs two separate methods.
        /// </summary>
        ValleRia.Actions.IAction OnLevelUpRewardCollected(int _level);

        ValleRia.Actions.IAction OnPetbotPanelOpened();
        ValleRia.Actions.IAction OnPetbotInfoPanelOpened(string _perkID, int _currentRank);
        ValleRia.Actions.IAction OnPetbotUnlocked(string _perkID);
        ValleRia.Actions.IAction OnPetbotAddedToInventory(string _perkID);
        ValleRia.Actions.IAction OnPetbotPromoShown(PetbotPromoPanel.Variant _variant, PerkRewardInfo m_reward);
        ValleRia.Actions.IAction OnPetbotPromoClosing(PetbotPromoPanel.Variant _variant, PerkRewardInfo m_reward);

        ValleRia.Actions.IAction OnLuckySpinPanelOpened();

        bool ShouldShowDailyBoostUpsellNoticeForOldPlayers { get; }
    }

    /// <summary>
    /// Members map to the values 0 to 19 in declaration order. Inserting or reordering a member
    /// changes the integer of every later section wherever those integers are stored or compared.
    /// </summary>
    public enum TutorialSection
    {
        QuickGameUnlock,
        FTUEQuickGame1,
        FTUEQuickGame2,
        FTUEQuickGame3,
        EnergyTokensExplanation,
        StatsPanelPrompt,
        ProfilePanelPrompt,
        DailyBoostUpsell,
        DailyBoostUpsellNoticeForOldPlayers,
        FBConnectUpsell,
        CreateAccountPrompt1,
        CreateAccountPrompt2,
        PetbotPanelPrompt,
        PetbotUnlock,
        PetbotInventory,
        PetbotOutro,
        PetbotPromo,
        Tooltip,
        LuckySpinPrompt,
        LuckySpin,
    }

    /// <summary>
    /// Steps take the values 0 to 4 in declaration order.
    /// </summary>
    public enum TutorialStep
    {
        QuickGameUnlockExplanation,
        QuickGameLockedButtonFocus,
        QuickGameTierFocus,
        QuickGameUnlocked,
        QuickGameUnlockedButtonFocus
    }

    /// <summary>
    /// The string and TutorialSection overloads are separate methods, so how an enum value maps to
    /// a string key is left to the implementation.
    /// </summary>
    public interface ITutorialInfoProvider
    {
        bool GetFlag(string _section);
        bool GetFlag(TutorialSection _section);
    }

    /// <summary>
    /// String-keyed flag store. SetFlagValue writes either bool, while SetFlagTrue takes no value.
    /// </summary>
    public interface IFlagMgr
    {
        bool GetFlag(string _flagID);
        void SetFlagValue(string _flagID, bool _val);
        void SetFlagTrue(string _flagID);
    }

    /// <summary>
    /// Write side with the same two key forms as ITutorialInfoProvider. It only sets flags true, so
    /// no call through this interface can clear a flag.
    /// </summary>
    public interface ITutorialStateStorage
    {
        void SetFlagTrue(string _section);

        void SetFlagTrue(TutorialSection _section);
    }

}
