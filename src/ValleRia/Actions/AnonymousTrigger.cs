/*
 * Trigger that is ready whenever the supplied delegate returns true; the delegate runs again on
 * each IsReady call.
 */
using System;

namespace ValleRia.Actions
{
  public class AnonymousTrigger : ITrigger
  {
    public AnonymousTrigger(Func<bool> _func) {
      m_func = _func;
    }

    public bool IsReady() {
      return m_func.Invoke();
    }

    private Func<bool> m_func;
  }
}
