/*
 * Declares the first-time-user-experience hooks as an abstract base for IFTUEProvider, with every
 * member abstract, so a subclass must supply all of them. Most hooks return an IAction to run at a
 * point in the main menu, instructions, petbot panel and promo, game results, level-up and
 * lucky-spin screens. Two bool queries decide whether the instructions mode button and the first
 * level-up appear, and AreGuidedQuickGamesOver reports whether the guided quick games have
 * finished.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public abstract class AbstractFTUEProvider : IFTUEProvider
	{
		public abstract IAction OnMainMenuReady();

		public abstract IAction OnMainMenuSprocketGreetingComplete(MainMenuPlayPanel _panel);

		public abstract IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel);

		public abstract IAction OnDangerousButtonPressed(DangerousFTUEButton _button);

		public abstract IAction OnQuickGameOpened(IScrollableScene _scrollable);

		public abstract IAction OnInstructionsOpened(string _minigame);

		public abstract IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode);

		public abstract IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode);

		public abstract IAction OnPetbotPanelOpened();

		public abstract IAction GetPetbotUnlockTutorial();

		public abstract IAction GetPetbotInventoryTutorial();

		public abstract IAction GetPetbotOutro();

		/// <summary>
		/// The promo gets three hooks, for will show, shown and closing, and each receives the same
		/// variant and reward so a subclass can match its actions across those stages.
		/// </summary>
		public abstract IAction OnPetbotPromoWillShow(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);

		public abstract IAction OnPetbotPromoShown(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);

		public abstract IAction OnPetbotPromoClosing(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward);

		/// <summary>
		/// The results screen has two hooks: this one fires before the results begin and the next
		/// one fires with the results themselves.
		/// </summary>
		public abstract IAction OnSingleGameResultsWillBegin(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);

		public abstract IAction OnSingleGameResults(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);

		public abstract IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo);

		public abstract IAction OnLevelUpRewardCollected(int _level, IPlaySessionInfoProvider _sessionInfo);

		public abstract IAction OnLuckySpinPanelOpened();

		public abstract bool ShouldShowGameModeChangeBtnInInstructions();

		public abstract bool ShouldShowFirstLevelUp(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results);

		public abstract bool AreGuidedQuickGamesOver { get; }
	}
}
