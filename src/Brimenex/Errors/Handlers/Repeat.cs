/*
 * Handles errors carrying the configured status by re-dispatching the failed command through
 * DispatchCommand, which tags it with the shared priority counter; other statuses return false so
 * other handlers can try.
 */
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;

namespace Brimenex.Errors.Handlers
{
	public class Repeat : BaseHandler
	{
		private ServerResponseStatus m_status;

		public Repeat(ServerResponseStatus _status)
			: this(_status, null) {}

		public Repeat(ServerResponseStatus _status, IEventDispatcher _ed)
			: base(_ed)
		{
			m_status = _status;
		}

		protected void RepeatLastCommand(IEventDispatcher _ed, ServerError _ev)
		{
			DispatchCommand(_ed, _ev.BasicCommand);
		}

		public override bool HandleError(IEventDispatcher _ed, ServerError _ev)
		{
			if (_ev.ServerResponse.Status != m_status)
				return false;

			RepeatLastCommand(_ed, _ev);

			return true;	// handled
		}
	}
}
