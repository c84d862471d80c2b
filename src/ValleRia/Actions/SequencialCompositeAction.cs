/*
 * Alternate-spelling subclass that adds nothing: every constructor forwards to
 * SequentialCompositeAction, and StandardActionFactory builds its sequences through this type.
 */
using System.Collections.Generic;

namespace ValleRia.Actions
{
  public class SequencialCompositeAction : SequentialCompositeAction
  {
    public SequencialCompositeAction(IList<IAction> _actions)
      : base(_actions) {
    }

    public SequencialCompositeAction(IAction _action)
      : base(_action) {
    }

    public SequencialCompositeAction(params IAction[] _actions)
      : base(_actions) {
    }

    public SequencialCompositeAction()
      : base() {
    }
  }
}
