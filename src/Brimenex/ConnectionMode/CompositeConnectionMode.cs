/*
 * Derives online or offline mode from a list of availability checks. Every received event goes to
 * all checks, and so does an empty event raised by an interval timer. The mode is Online only when
 * every check agrees. On an actual change, each check is notified first, and then the base class
 * dispatches ConnectionModeChanged.
 */
using System.Collections.Generic;
using System.Linq;
using ValleRia.Events;
using ValleRia.Tick;

namespace Brimenex.ConnectionMode
{
	public class CompositeConnectionMode : BaseConnectionMode
	{
		private IList<IConnectionAvailability> m_availability;

		public CompositeConnectionMode(IEventDispatcher _eventDispatcher, IList<IConnectionAvailability> _availability) : base(_eventDispatcher, AbstractConnectionMode.Mode.Online)
		{
			this.m_availability = _availability;
			TickHelper.SetInterval(
				1,
				(float _dt) =>
				{
					notify(new Event(string.Empty));
				}
			);
		}

		override public void notify(Event _ev)
		{
			// All returns true for an empty list, so with no checks the mode stays Online.
			bool _areAvailable = this.m_availability.All(avail => avail.ShouldSwitchToOnline(_ev));
			
			if (_areAvailable)
			{
				ConnectionMode = Mode.Online;
			}
			else
			{
				ConnectionMode = Mode.Offline;
			}
		}

		protected override void OnSwitchToOffline()
		{
			foreach (IConnectionAvailability avail in this.m_availability)
			{
				avail.OnSwitchToOffline();
			}
			base.OnSwitchToOffline();
		}

		protected override void OnSwitchToOnline()
		{
			foreach (IConnectionAvailability avail in this.m_availability)
			{
				avail.OnSwitchToOnline();
			}
			base.OnSwitchToOnline();
		}

		public override string ToString()
		{
			return string.Format("[CompositeConnectionMode ConnectionMode={0}]", ConnectionMode);
		}

	}
}
