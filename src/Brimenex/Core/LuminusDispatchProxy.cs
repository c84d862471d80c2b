using ValleRia.Events;

namespace Brimenex.Core
{
	/// <summary>
	/// The process-wide dispatcher on which the events of the Luminus instance that its config chooses
	/// to relay are dispatched again. It outlives <see cref="Luminus.Reset"/>, so listeners added here
	/// keep hearing the instance that replaces the reset one.
	/// </summary>
	public class LuminusDispatchProxy : EventDispatcher
	{
		private static readonly LuminusDispatchProxy s_instance = new LuminusDispatchProxy();

		public static LuminusDispatchProxy Instance
		{
			get { return s_instance; }
		}

		private LuminusDispatchProxy()
		{
		}
	}
}
