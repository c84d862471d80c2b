using ValleRia.Events;

namespace Brimenex.Authentication
{
	/// <summary>
	/// An authentication provider that announces its activations (AuthProviderActivated) to its listeners.
	/// </summary>
	public interface IBroadcastingAuthenticationProvider : IAuthenticationProvider, IEventDispatcher
	{
	}
}
