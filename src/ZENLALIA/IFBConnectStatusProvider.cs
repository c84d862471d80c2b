/*
 * A read-only flag that tells callers whether a connection is held.
 */
namespace ZENLALIA
{
	public interface IFBConnectStatusProvider
	{
		bool IsConnected { get; }
	}
}
