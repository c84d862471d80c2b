/*
 * Registers two user token providers. A core one keeps its token in memory, and a dependable one
 * falls back from the core provider to a token persisted under "brimenex_last_user_token" in
 * storage below the writable path.
 */
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.IO;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the core user token components.
	/// </summary>
	public class TokenStorageRecipe : AbstractConfigRecipe
	{
		public TokenStorageRecipe (string _writablePath)
		{
			// Each resolution creates a new core storage tied to the caller's event dispatcher.
			m_container["core_user_token"] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return new LuminusCoreTokenStorage (new SimpleTokenProvider (string.Empty), parameters.EventDispatcher, int.MaxValue);
			});

			// The core provider is resolved with the same parameters and comes first. The
			// file-backed provider follows it, also wired to the caller's dispatcher, and each
			// resolution builds new objects.
			m_container["dependable_user_token"] = new ComposableConfigContainer.Creator (
				(container,parameters) => {
					return new FallbackTokenProvider (
							container["core_user_token", parameters] as IUserTokenProvider,
							new EventListeningTokenStorage (
								new StorageTokenProvider (
									new MultiFileBasedPersistentStorage (
										PathUtils.Combine (Paths.GetPersistentStoragePath (_writablePath))
									), 
									"brimenex_last_user_token"
								), 
								parameters.EventDispatcher,
								0));
				}
			);
		}
	}
}
