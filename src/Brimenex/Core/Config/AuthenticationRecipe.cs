/*
 * Registers a lazily built file-based auth storage and a provider that ranks auth methods by the
 * given priority list, using that storage.
 */
using System.Collections.Generic;
using Brimenex.Authentication;

namespace Brimenex.Core.Config
{
	public class AuthenticationRecipe: AbstractConfigRecipe
	{

		public AuthenticationRecipe(string _basePath, IList<string> _authsByPriority): base()
		{
			m_container[ComposableConfig.AuthStorageKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters)  {
				// Paths.GetAuthPath runs only on the first lookup of the storage key, not when the
				// recipe is built.
				return new FileBasedAuthStorage(Paths.GetAuthPath(_basePath));
			});
			m_container[ComposableConfig.SelectedAuthProviderKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters)  {
				// Reads from the composed container, so an auth storage
				// supplied by another recipe reaches the provider.
				return new PriorityAuthMethodProvider(_authsByPriority, (container[ComposableConfig.AuthStorageKey] as IAuthStorage));
			});
		}
	}
}
