using Brimenex.GameMetrics;
using Brimenex.State;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary> 
	/// Configures the provider of user state. If you will not add this recipe, the default <see cref="Luminus"/> 
	/// instance will be used to provide user state and events.
	/// </summary>
	/// \see Luminus
	/// \see IUserStateProvider
	public class UserStateProviderRecipe : AbstractConfigRecipe
	{
		public const string UserStateProviderKey = "user_state_provider";

		public UserStateProviderRecipe () : this (Luminus.Instance.UserStateMgr)
		{
		}

		public UserStateProviderRecipe (IUserStateProvider _userStateProvider)
		{
			// The same provider instance is returned for every lookup.
			m_container[UserStateProviderKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _userStateProvider;
			});
		}
	}
}
