using Brimenex.Events;
using ValleRia.Events;
using System.Collections.Generic;

namespace Brimenex.Errors.Handlers
{
	/// <summary>
	/// Tries its child handlers in list order; the first one that returns true wins.
	/// </summary>
	public class CompositeHandler : BaseHandler
	{
		private List<BaseHandler> m_handlers;

		public CompositeHandler(BaseHandler _h1, BaseHandler _h2)
			: this(_h1, _h2, null) { }

		public CompositeHandler(List<BaseHandler> _handlers)
			: this(_handlers, null) { }

		public CompositeHandler(BaseHandler _h1, BaseHandler _h2, IEventDispatcher _ed)
			: this(new List<BaseHandler> { _h1, _h2 }, _ed) { }

		/// <summary>
		/// Copies the list, so later changes to the caller's list do not affect this handler.
		/// </summary>
		public CompositeHandler(List<BaseHandler> _handlers, IEventDispatcher _ed)
			: base(_ed)
		{
			m_handlers = new List<BaseHandler>(_handlers);
		}

		public override bool HandleError(IEventDispatcher _ed, ServerError _ev)
		{
			foreach (BaseHandler handler in m_handlers)
			{
				if (handler.HandleError(_ed, _ev))
					return true; // if anyone in m_handlers handles it, we call it handled
			}

			return false; // if noone had handled it, we must not be responsible for handling it, so we return false
		}
	}
}
