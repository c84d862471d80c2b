/*
 * Registers the synchronizer and the components it resolves: a private event dispatcher, a command
 * processor and factory, file-based command storage, a start filter and an error handler. The
 * synchronizer's creator pulls each of these by key. The processor is resolved with new
 * ConfigParameters that carry the private dispatcher, so it and the factory it looks up see that
 * dispatcher rather than the caller's. The command factory is an alias for the online command
 * factory.
 */
using System;
using Brimenex.Servercomm.Serialization;
using Brimenex.Commands;
using Brimenex.Offline;
using ValleRia.Events;
using Brimenex.Servercomm.Json;
using Brimenex.Servercomm;
using ValleRia.Serialization;
using Brimenex.Events;
using Brimenex.Synchronization;
using ValleRia.IO;
using Brimenex.Errors.Handlers;
using Brimenex.Errors;
using Brimenex.Synchronization.ErrorHandlers;
using Brimenex.Synchronization.SynchronizationStart;
using Brimenex.Commands.Parsing;

namespace Brimenex.Core.Config
{
	public class SynchronizerRecipe : AbstractConfigRecipe
	{
		public const string CommandStorageKey = "command_storage";
		public const string SynchronizerProcessorKey = "synchronizer_processor";
		public const string SynchronizerCommandFactory = "synchronizer_command_factory";
		public const string SynchronizerEventDispatcherKey = "synchronizer_event_dispatcher";
		public const string SynchronizationStartKey = "synchronization_start";
		public const string SynchronizationErrorHandlerKey = "synchronization_error_handler";

		private const string STORAGE_BASE_FOLDER = "command_storage";

		public SynchronizerRecipe () : this (STORAGE_BASE_FOLDER)
		{
		}

		public SynchronizerRecipe (string _path)
		{
			// Each resolution builds a new synchronizer and, through the creators below, new
			// dependencies.
			m_container["synchronizer"] = new ComposableConfigContainer.Creator ((container, parameters) => {
				// Resolved once and kept in a local, because each resolution of this key creates a
				// new dispatcher. The same instance must go both into the processor's
				// ConfigParameters and into the synchronizer.
				IEventDispatcher dispatcher = container[SynchronizerEventDispatcherKey, parameters] as IEventDispatcher;

				// The processor lookup gets ConfigParameters made from the private dispatcher and
				// the caller's processor runner. Every other lookup uses the caller's parameters
				// unchanged.
				return new PolicyBasedSynchronizer (
					parameters.EventDispatcher,
					container[CommandStorageKey, parameters] as ICommandStorage,
					parameters.LuminusProcessorRunner,
					container[SynchronizerProcessorKey, new ConfigParameters (dispatcher, parameters.LuminusProcessorRunner)] as ICommandProcessor,
					dispatcher,
					container["identification_provider", parameters] as IIdentificationInfoProvider,
					container[SynchronizationStartKey, parameters] as ISynchronizationStart,
					container[SynchronizationErrorHandlerKey, parameters] as ISynchronizationErrorHandler);
			});

			// A new dispatcher is created per resolution, separate from
			// parameters.EventDispatcher.
			m_container[SynchronizerEventDispatcherKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				var _syncEventDispatcher = new EventDispatcher ();
				// The AllNoop handler is built around the same dispatcher it listens to.
				var handler = new AllNoop (_syncEventDispatcher);
				_syncEventDispatcher.AddListener (handler);

				return _syncEventDispatcher;
			});

			// The processor wraps whatever the command factory key yields, cast to
			// IExecutableCommandFactory, and passes the parameters through.
			m_container[SynchronizerProcessorKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return new ExecutableCommandProcessor (container[SynchronizerCommandFactory, parameters] as IExecutableCommandFactory);
			});

			// Forwards to the online command factory key with the same parameters, so replacing
			// that recipe changes the synchronizer's commands too.
			m_container[SynchronizerCommandFactory] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return container[OnlineCommandFactoryRecipe.OnlineCommandFactoryKey, parameters];
			});

			IPathProvider normalPathProvider = null;
			string writablePath = string.Empty;
			// The folder is _path ("command_storage" by default) under the profile path of
			// writable_path. The storage uses the token-based provider. Both writable_path and
			// dependable_user_token are looked up with empty parameters, and the token provider is
			// resolved twice, once for the path provider and once for migration.
			m_container[CommandStorageKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				writablePath = container["writable_path"] as string;
				normalPathProvider = SynchronizerHelper.GetTokenBasedPathProvider (writablePath, _path, container["dependable_user_token"] as IUserTokenProvider);
				IPathProvider migrationPathProvider = SynchronizerHelper.GetFixedPathProvider (writablePath, _path);
				IUserTokenProvider minTokenProvider = container["dependable_user_token"] as IUserTokenProvider;
				// The returned manager is not stored, so only what its constructor does takes
				// effect. It receives the token-based provider as current and the fixed provider
				// as default.
				SynchronizerHelper.CreateMigrationMgr (parameters.EventDispatcher, normalPathProvider, migrationPathProvider, minTokenProvider);
				return new FileBasedCommandStorage (normalPathProvider, container["serializer", parameters] as ISerializer, container["command_parser", parameters] as ICommandParser);
			});
			// Four predicates: ConnectionModeChanged passes only when IsOnline is true,
			// SyncDirective only with type Start, and UserTokenApplied and ResourcesChange on any
			// instance.
			m_container[SynchronizationStartKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return new EventFilter (EventReceiverUtils.CreatePredicate<ConnectionModeChanged> (_ev => _ev.IsOnline),
				                        EventReceiverUtils.CreatePredicate<UserTokenApplied> (),
				                        EventReceiverUtils.CreatePredicate<ResourcesChange> (),
				                        EventReceiverUtils.CreatePredicate<SyncDirective> (
					_ev => _ev.DirectiveType == SyncDirective.Type.Start));
			});
			// A new WhiteList holding only FAIL and INVALID_REQUEST is built on each resolution.
			m_container[SynchronizationErrorHandlerKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return new WhiteList (ServerResponseStatus.FAIL, ServerResponseStatus.INVALID_REQUEST);
			});
		}
	}
}
