/*
 * notify routes ServerError events to the subclass's HandleError, then dispatches ErrorHandled on
 * true or logs the unhandled status on false. A handler built without a dispatcher ignores events
 * and acts only when called directly, as CompositeHandler does.
 */
using Brimenex.Events;
using ValleRia.Events;
using System.Threading;

namespace Brimenex.Errors.Handlers
{
	public abstract class BaseHandler : IEventReceiver
	{
		private IEventDispatcher m_eventDispatcher;

		public BaseHandler(IEventDispatcher _eventDispatcher)
		{
			m_eventDispatcher = _eventDispatcher;
		}

		public abstract bool HandleError(IEventDispatcher _ed, ServerError _ev);

		public void notify(Event _ev)
		{
			if (m_eventDispatcher == null)
				return;

			if (_ev.type == "ServerError")
			{
				Interlocked.Increment(ref m_priority);

				ServerError error = _ev as ServerError;
				if (HandleError(m_eventDispatcher, error))
				{
					m_eventDispatcher.DispatchEvent(new ErrorHandled(error));
				}
				else
				{
					Brimenex.Core.Luminus.Logger.Warning( "Luminus BaseHandler: There was no handler to handle the following server error: " + error.ServerResponse.Status );
				}
			}
		}


		/// <summary>
		/// Shared by every handler and raised before each error is handled, so re-dispatched
		/// commands get rising priorities: starting from 1, the first error makes it 2.
		/// </summary>
		private static int m_priority = 1;

		protected void DispatchCommand(IEventDispatcher _ed, Commands.BasicCommand _cmd)
		{
			_ed.DispatchEvent(new Command(_cmd, m_priority));
		}
	}
}
