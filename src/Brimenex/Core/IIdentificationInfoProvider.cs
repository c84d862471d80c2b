/*
 * Adds game and device identifiers to the user token from IUserTokenProvider.
 */
namespace Brimenex.Core {
	public interface IIdentificationInfoProvider : IUserTokenProvider {
		string GameId { get; }
		string DeviceId { get; }
	}
}
