/*
 * Handler that claims every server error as handled without doing anything, so BaseHandler
 * dispatches ErrorHandled for each one.
 */
using Brimenex.Events;
using Brimenex.Servercomm;
using ValleRia.Events;

namespace Brimenex.Errors.Handlers
{
	public class AllNoop : BaseHandler
	{
		public AllNoop() : this(null) {}

		public AllNoop(IEventDispatcher _ed)
			: base(_ed) {}

		public override bool HandleError(IEventDispatcher _ed, ServerError _ev)
		{
			return true;	// handled
		}
	}
}
