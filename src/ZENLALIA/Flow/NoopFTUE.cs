/*
 * A tutorial provider that does nothing: most action hooks hand back a fresh NullAction, and the
 * dangerous-button hook returns null. The answers it gives to the flow's yes/no questions are
 * fixed. The mode-change button always shows, the first level-up is never shown, and guided quick
 * games count as finished. Subclasses can override single hooks and keep these defaults for the
 * rest.
 */
using ValleRia;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// "No operation" FTUE provider. Extend for custom behavior.
	/// </summary>
	public class NoopFTUE : AbstractFTUEProvider
	{
		public NoopFTUE()
		{
		}
		
		/// <summary>
		/// Each call builds a new NullAction, so no action instance is shared between callers or
		/// between calls.
		/// </summary>
		public override IAction OnMainMenuReady()
		{
			return new NullAction();
		}

		public override IAction OnMainMenuSprocketGreetingComplete(MainMenuPlayPanel _panel)
		{
			return new NullAction();
		}

		public override IAction OnMainMenuSubmenuAnimsComplete(MainMenuPlayPanel _panel)
		{
			return new NullAction();
		}

		public override IAction OnDangerousButtonPressed(DangerousFTUEButton _button)
		{
			return null;
		}
		
		public override IAction OnQuickGameOpened(IScrollableScene _scrollable)
		{
			return new NullAction();
		}

		public override IAction OnInstructionsOpened(string _minigame)
		{
			return new NullAction();
		}

		public override IAction OnInstructionsPlayBtnShown(PlaySessionMode _mode)
		{
			return new NullAction();
		}

		public override IAction OnInstructionsModeBtnClicked(PlayDifficultyType _mode)
		{
			return new NullAction();
		}
		
		public override IAction OnPetbotPanelOpened()
		{
			return new NullAction();
		}

		public override IAction GetPetbotUnlockTutorial()
		{
			return new NullAction();
		}

		public override IAction GetPetbotInventoryTutorial()
		{
			return new NullAction();
		}

		public override IAction GetPetbotOutro()
		{
			return new NullAction();
		}
		
		public override IAction OnPetbotPromoWillShow(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward)
		{
			return new NullAction();
		}

		public override IAction OnPetbotPromoShown(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward)
		{
			return new NullAction();
		}

		public override IAction OnPetbotPromoClosing(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward)
		{
			return new NullAction();
		}

		public override IAction OnSingleGameResultsWillBegin(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results)
		{
			return new NullAction();
		}

		public override IAction OnSingleGameResults(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results)
		{
			return new NullAction();
		}

		public override IAction OnLevelUpRewardCollected(int _level, IPlaySessionInfoProvider _sessionInfo)
		{
			return new NullAction();
		}

		public override IAction OnResultsBtnShown(IPlaySessionInfoProvider _sessionInfo)
		{
			return new NullAction();
		}

		public override IAction OnLuckySpinPanelOpened()
		{
			return new NullAction();
		}
		
		/// <summary>
		/// A constant true means the instructions screen always offers the game mode change button,
		/// whatever the session.
		/// </summary>
		public override bool ShouldShowGameModeChangeBtnInInstructions()
		{
			return true;
		}
		
		/// <summary>
		/// A constant false means the first level-up sequence never shows here, for any session or
		/// result passed in.
		/// </summary>
		public override bool ShouldShowFirstLevelUp(IPlaySessionInfoProvider _sessionInfo, GameResultInfo _results)
		{
			return false;
		}

		/// <summary>
		/// Reporting true makes callers treat the guided quick game sequence as already over from
		/// the start.
		/// </summary>
		public override bool AreGuidedQuickGamesOver
		{
			get { return true; }
		}
	}
}
