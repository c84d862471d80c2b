/*
 * Claims only server errors whose status equals the configured one and does nothing else; other
 * statuses return false so a composite handler can try the next handler.
 */
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;

namespace Brimenex.Errors.Handlers
{
	public class Noop : BaseHandler
	{
		private ServerResponseStatus m_status;

		public Noop(ServerResponseStatus _status) : this(_status, null) {}

		public Noop(ServerResponseStatus _status, IEventDispatcher _ed)
			: base(_ed)
		{
			m_status = _status;
		}

		public override bool HandleError(IEventDispatcher _ed, ServerError _ev)
		{
			if (_ev.ServerResponse.Status != m_status)
				return false;	// the error does not apply to us

			return true;	// handled
		}
	}
}
