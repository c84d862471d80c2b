/*
 * Checks when tooltips show, at three levels. Predicates from TooltipPredicateFactory are
 * evaluated against vars set on the shared TooltipMgr.Instance. A development build of the player
 * taps the results screen's difficulty hook and then a spot elsewhere. SetVars must also reject an
 * unpaired list.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;

namespace ZENLALIA.Tests.Globals
{
	/// <summary>
	/// Whether a tooltip shows, as TooltipMgr decides it: the hook's display condition becomes a
	/// predicate that reads the vars the screens set on TooltipMgr.
	/// </summary>
	[TestFixture]
	public class TooltipRuleTests
	{
		[Test]
		public void ATooltipShowsOnlyWhileItsConditionHolds()
		{
			TooltipMgr vars = TooltipMgr.Instance;
			// Key/value pairs: slot 1 locked, slot 2 occupied, insane "0".
			vars.SetVars("inventory_slot_1_state", "locked", "inventory_slot_2_state", "occupied", "insane", "0");

			ITooltipPredicate slot = TooltipPredicateFactory.CreatePredicate(DisplayPredicate.InventorySlotUnoccupied);
			// The argument picks the slot: a locked slot counts as unoccupied, an occupied one
			// does not, and slot 3, with no var set, does not show.
			Assert.IsTrue(slot.ShouldShow(new List<string> { "1" }, vars));
			Assert.IsFalse(slot.ShouldShow(new List<string> { "2" }, vars));
			Assert.IsFalse(slot.ShouldShow(new List<string> { "3" }, vars));

			ITooltipPredicate insane = TooltipPredicateFactory.CreatePredicate(DisplayPredicate.InsaneReached);
			Assert.IsFalse(insane.ShouldShow(new List<string>(), vars));
			// GetBoolString gives the form the predicate reads as reached; "0" is read as not
			// reached.
			vars.SetVar("insane", TooltipConsts.GetBoolString(true));
			Assert.IsTrue(insane.ShouldShow(new List<string>(), vars));

			// Never stays false even with no arguments.
			Assert.IsFalse(TooltipPredicateFactory.CreatePredicate(DisplayPredicate.Never).ShouldShow(new List<string>(), vars));
		}

		[Test]
		public void TheResultsDifficultyTooltipShowsOnItsHookAndATouchElsewhereHidesIt()
		{
			// A development build's test menu ends the game at once.
			const string Root = "UI Root/", Results = "UI Root/ResultsScreenFreePlay";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, "wait 12",
				Root + "btn_dev", "wait 1", Root + "ftue_btn", Root + "dev_menu_btn", Root + "launch_game_btn", "wait 10",
				Root + "Scene/scrollView/scrollGrid/Solo", "wait 12", Root + "Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn",
				"wait 8", "gui Time complete", "wait 10", Results + "/single-results/TooltipHook_difficulty", "wait 1", "show " + Results,
				Results + "/single-results", "wait 1", "show " + Results);

			// The tooltip text must appear after the tap on its hook and before the tap elsewhere.
			AssertInOrder(output, "player: scene ready: FreePlayResultsScene", "player: tap " + Results + "/single-results/TooltipHook_difficulty",
				"Tooltip_difficulty/main/lbl_text: Your difficulty level in Solo", "player: tap " + Results + "/single-results\n");
			// The trailing newline matches the tap on single-results itself, not the hook's longer
			// path that starts with the same text; everything after that last tap, including the
			// second show, must lack the tooltip.
			StringAssert.DoesNotContain("Tooltip_difficulty", output.Substring(output.LastIndexOf("player: tap " + Results + "/single-results\n")));
		}

		[Test]
		public void VarsMustComeInKeyValuePairs()
		{
			// Three strings leave "accuracy" without a value.
			Assert.Throws<ArgumentException>(() => TooltipMgr.Instance.SetVars("percentile", "95", "accuracy"));
		}
	}
}
