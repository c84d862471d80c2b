/*
 * Contract exposing the user token as a read-only string.
 */
namespace Brimenex.Core {
	public interface IUserTokenProvider {
		string UserToken { get; }
	}
}
