/*
 * Handles errors with the configured status by dispatching a Login directive and then
 * re-dispatching the failed command at the current shared priority; other statuses return false.
 */
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;

namespace Brimenex.Errors.Handlers
{
	public class RegisterRepeat : BaseHandler
	{
		private ServerResponseStatus m_status;

		public RegisterRepeat(ServerResponseStatus _status)
			: this(_status, null) {}

		public RegisterRepeat(ServerResponseStatus _status, IEventDispatcher _ed)
			: base(_ed)
		{
			m_status = _status;
		}
		
		protected void RegisterAndRepeatLastCommand(IEventDispatcher _ed, ServerError _ev)
		{
			// We need to login first.
			ValleRia.Logging.Logger.Warning(" Executing Login from :" +this);
			
			// The login directive is dispatched before the failed command is repeated, and this
			// order of the two calls is kept.
			_ed.DispatchEvent(new CommandDirective(CommandDirective.Type.Login));

			DispatchCommand(_ed, _ev.BasicCommand);
		}


		public override bool HandleError(IEventDispatcher _ed, ServerError _ev)
		{
			if (_ev.ServerResponse.Status != m_status)
				return false;

			RegisterAndRepeatLastCommand(_ed, _ev);

			return true;	// handled
		}
	}
}
