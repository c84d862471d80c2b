/*
 * Sets the CreateAccountPrompt1 flag for users who already have DailyBoostUpsell set. The checker
 * matches only while CreateAccountPrompt1 is still false, so once Run sets it the migration no
 * longer applies.
 */
using ZENLALIA.Flow;

namespace ZENLALIA.Migration.CrossPlatform
{
	public class LegacyDailyBoostPromptMigration : AbstractTutorialFlagMigration
	{
		// Life cycle

		public LegacyDailyBoostPromptMigration() : base("legacyDailyBoostPrompt",
		                                                          ZENLALIA.Flow.TutorialSection.CreateAccountPrompt1)
		{ }

		public override IMigrationActiveChecker GetChecker()
		{
			return
				new PredicateBasedMigrationChecker(() => GetFlag(TutorialSection.DailyBoostUpsell) &&
					!GetFlag(TutorialSection.CreateAccountPrompt1));
		}
	}
}
