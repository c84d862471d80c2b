using static ValleRia.Application.PlatformConsts;

namespace ZENLALIA.Migration
{
	/// <summary>
	/// Update flow task for paying users. This will give the bear to the users that had importData key for bear in the past.
	/// </summary>
	public class PostACBv1PayingMigration : CollectMigration
	{
		#region IMigration implementation
		public PostACBv1PayingMigration()
			:base("ios_paying_postObjC", "GamePack0")
		{
		}

		/// <summary>
		/// Grants GamePack0 only to iOS users from 1.0.0 to 1.5.0 who own any mega capsule and lack
		/// GamePack0, so it cannot grant twice.
		/// </summary>
		public IMigrationActiveChecker GetChecker()
		{
			return new ANDMigrationChecker(
				new PlatformMigrationChecker(Platform.IOS),
				new FirstVersionBasedMigrationChecker("1.0.0", "1.5.0", VersionLimitPolicy.Inclusive, VersionLimitPolicy.Inclusive),
				new OwnedAnyMegaCapsuleMigrationChecker(),
				new MissingResourceMigrationChecker("GamePack0")
			);
		}
		#endregion
	}
}
