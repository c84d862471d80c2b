/*
 * Abstract base for lookup by key: a string key plus ConfigParameters resolves to an object, and
 * Compose combines this container with another.
 */
using Brimenex.Commands;
using Brimenex.Commands.Executable.Online;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Offline.Transactions;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.Application;
using ValleRia.Cache;
using ValleRia.IO;
using ValleRia.PersistentStorage;
using ValleRia.Serialization;

namespace Brimenex.Core.Config
{
	public abstract class IComposableConfigContainer
	{
		/// <summary>
		/// Forwards with ConfigParameters.Empty, so creators reached this way get the empty
		/// parameter set instead of a caller's parameters.
		/// </summary>
		public object this[string _key] {
			get {
				return this[_key, ConfigParameters.Empty];
			}
		}

		public abstract object this [string _key, ConfigParameters _params] { get; }

		public abstract IComposableConfigContainer Compose (IComposableConfigContainer _container);
	}
}
