/*
 * Supplies the ITokenProvider instance through a single property.
 */
namespace ValleRia.PushNotifications
{
	public interface ITokenProviderFactory
	{
		ITokenProvider TokenProvider { get; }
	}
}
