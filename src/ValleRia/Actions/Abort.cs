using System.Collections.Generic;
using System.Linq;
using ValleRia.Events;
using ValleRia.Scenes;
using ValleRia.Tick;

namespace ValleRia.Actions
{
	/// <summary>
	/// Aborts the actions provided to it in the order it receives them.
	/// </summary>
	public class Abort : AbstractAction
	{
		/// <summary>
		/// Stored without copying, so later changes to the given collection are seen when this
		/// runs.
		/// </summary>
		private IEnumerable<IAction> m_actions;
		
		public Abort(IEnumerable<IAction> _actions)
		{
			m_actions = _actions;
		}
		
		public Abort(params IAction[] _actions)
			: this(_actions.AsEnumerable<IAction>())
		{
		}
		
		public Abort(IAction _action)
			: this(new List<IAction> { _action })
		{
		}
		
		/// <summary>
		/// Null entries are skipped; finishes right after the abort calls return.
		/// </summary>
		override protected void ExecuteNow()
		{
			foreach (IAction action in m_actions)
			{
				if (action != null)
				{
					action.Abort();
				}
			}
			
			Finish();
		}
	}
}
