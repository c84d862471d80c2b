/*
 * Enumerates the stages an authentication flow can be in, from Idle through Finished.
 */
namespace Brimenex.Authentication
{
	public enum AuthState
	{
		Idle,
		DefaultLogin,
		FallbackToRawLogin,
		LoginWithoutAuthMethod,
		LoginWithExistingAuthMethod,
		LoginWithNewAuthMethod,
		AuthMethodAddition,
		UserSwitch,
		LoginWithJustCreatedAuthMethod,
		UseToken,
		Finished
	}
}
