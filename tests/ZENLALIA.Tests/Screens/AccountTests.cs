using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;

namespace ZENLALIA.Tests.Screens
{
	/// <summary>
	/// A new player's account, as the program starts it with the server stand-in.
	/// </summary>
	[TestFixture]
	public class AccountTests
	{
		[Test]
		public void ANewPlayerOwnsTheSingleGameModeInTheUpgradesShop()
		{
			const string Tier = "SingleGameMode/store_btn/cost-container/cost_tbl/cost_lbl: ";
			string output = RunPlayer("wait 12", "UI Root/Panel/panel_back_clip/panel_back/buttons-grid/btn-play", "wait 3",
				"UI Root/panel_front/panel_container/buttons-grid/btn-workout", "wait 3", "show UpgradesShopPanel/store-contents_panel/grid-layout");

			AssertInOrder(output, "added <color=#ffffff>UpgradesPanel", "player: show " + Tier + "Owned");
		}
	}
}
