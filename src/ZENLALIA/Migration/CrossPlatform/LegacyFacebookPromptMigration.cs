/*
 * Sets the CreateAccountPrompt2 flag for users who already have FBConnectUpsell set. The checker
 * matches only while CreateAccountPrompt2 is false, so after one run it stops matching.
 */
using ZENLALIA.Flow;

namespace ZENLALIA.Migration.CrossPlatform
{
	public class LegacyFacebookPromptMigration : AbstractTutorialFlagMigration
	{
		// Life cycle

		public LegacyFacebookPromptMigration() : base("legacyFacebookPrompt",
		                                                         TutorialSection.CreateAccountPrompt2)
		{
		}

		public override IMigrationActiveChecker GetChecker()
		{
			return
				new PredicateBasedMigrationChecker(() => GetFlag(TutorialSection.FBConnectUpsell) &&
					!GetFlag(TutorialSection.CreateAccountPrompt2));
		}
	}
}
