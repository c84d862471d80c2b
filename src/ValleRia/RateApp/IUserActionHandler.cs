/*
 * Receives each user response to a rate prompt, plus significant-event scores and a way to reset
 * them.
 */
namespace ValleRia.RateApp
{
	public interface IUserActionHandler
	{
		void HandleUserPromptedToRateApp();
		void HandleUserAskedForReminder();
		void HandleUserDisabledReminders();
		void HandleUserDidRateApp();
		void HandleUserDidCompleteSignificantEvent( int _significance );
		void ResetSignificantEventScore();
	}
}
