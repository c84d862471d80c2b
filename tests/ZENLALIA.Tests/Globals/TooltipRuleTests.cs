using System;
using System.Collections.Generic;
using NUnit.Framework;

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
			vars.SetVars("inventory_slot_1_state", "locked", "inventory_slot_2_state", "occupied", "insane", "0");

			ITooltipPredicate slot = TooltipPredicateFactory.CreatePredicate(DisplayPredicate.InventorySlotUnoccupied);
			Assert.IsTrue(slot.ShouldShow(new List<string> { "1" }, vars));
			Assert.IsFalse(slot.ShouldShow(new List<string> { "2" }, vars));
			Assert.IsFalse(slot.ShouldShow(new List<string> { "3" }, vars));

			ITooltipPredicate insane = TooltipPredicateFactory.CreatePredicate(DisplayPredicate.InsaneReached);
			Assert.IsFalse(insane.ShouldShow(new List<string>(), vars));
			vars.SetVar("insane", TooltipConsts.GetBoolString(true));
			Assert.IsTrue(insane.ShouldShow(new List<string>(), vars));

			Assert.IsFalse(TooltipPredicateFactory.CreatePredicate(DisplayPredicate.Never).ShouldShow(new List<string>(), vars));
		}

		[Test]
		public void VarsMustComeInKeyValuePairs()
		{
			Assert.Throws<ArgumentException>(() => TooltipMgr.Instance.SetVars("percentile", "95", "accuracy"));
		}
	}
}
