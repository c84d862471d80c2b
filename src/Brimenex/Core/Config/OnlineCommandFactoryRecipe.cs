/*
 * Registers the online command factory using the same two-level creator pattern as the offline
 * one. The inner creator gathers the identification, parser, HTTP, serializer, resource, user
 * state and device info components and builds the CommandFactory with the caller's event
 * dispatcher.
 */
using Brimenex.Commands.Executable.Online;
using Brimenex.DeviceInfo;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.Serialization;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the factory of game commands executed while online. 
	/// </summary>
	public class OnlineCommandFactoryRecipe : AbstractConfigRecipe
	{
		public const string OnlineCommandFactoryKey = "online_command_factory";

		public OnlineCommandFactoryRecipe ()
		{
			// The outer creator returns a creator, not a factory. SynchronizerRecipe's
			// "synchronizer_command_factory" forwards to this key, so changing what it yields also
			// changes the synchronizer's command factory.
			m_container[OnlineCommandFactoryKey] = new ComposableConfigContainer.Creator ((c, p) => {
				return new ComposableConfigContainer.Creator ((container, parameters) => {
					IIdentificationInfoProvider idProvider = container["identification_provider", parameters] as IIdentificationInfoProvider;
					IServerResponseParserFactory parser = container["server_response_parser", parameters] as IServerResponseParserFactory;
					IHttpRequestFactory httpFactory = container["http_request_factory", parameters] as IHttpRequestFactory;
					ISerializer serializer = container["serializer", parameters] as ISerializer;
					IResourceMgr resourceMgr = container["resource_mgr", parameters] as IResourceMgr;
					IUserStateProvider userStateProvider = container["user_state_provider", parameters] as IUserStateProvider;
					ILuminusDeviceInfoProvider deviceInfoProvider = container["device_info", parameters] as ILuminusDeviceInfoProvider;
					return new CommandFactory (
						parameters.EventDispatcher,
						idProvider,
						parser,
						httpFactory,
						serializer,
						resourceMgr,
						userStateProvider,
						deviceInfoProvider);
				});
			});

		}
	}
}
