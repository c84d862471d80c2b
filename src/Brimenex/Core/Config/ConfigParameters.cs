using ValleRia.Events;
using Brimenex.Commands;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Arguments handed to a <see cref="ComposableConfigContainer.Creator"/>: the event dispatcher the
	/// created component should use and, where needed, the command runner of the Luminus instance.
	/// </summary>
	public class ConfigParameters
	{
		public static readonly ConfigParameters Empty = new ConfigParameters(null, null);

		private IEventDispatcher m_eventDispatcher;
		private ICommandProcessorRunner m_luminusProcessorRunner;

		public ConfigParameters(IEventDispatcher _eventDispatcher) : this(_eventDispatcher, null)
		{
		}

		public ConfigParameters(IEventDispatcher _eventDispatcher, ICommandProcessorRunner _luminusProcessorRunner)
		{
			m_eventDispatcher = _eventDispatcher;
			m_luminusProcessorRunner = _luminusProcessorRunner;
		}

		public IEventDispatcher EventDispatcher
		{
			get { return m_eventDispatcher; }
		}

		public ICommandProcessorRunner LuminusProcessorRunner
		{
			get { return m_luminusProcessorRunner; }
		}
	}
}
