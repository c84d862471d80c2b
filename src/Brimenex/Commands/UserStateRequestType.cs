/*
 * Chooses how much of the user state a request asks for.
 */
namespace Brimenex.Commands
{
	public enum UserStateRequestType {
		gameStateOnly,
		runtimeEnvOnly,
		everything
	}
}
