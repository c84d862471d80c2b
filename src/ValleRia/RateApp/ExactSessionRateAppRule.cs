/*
 * Allows the rate prompt in exactly one session, comparing the provider's current session ID with
 * the configured trigger session.
 */
using ValleRia.Application;
using System;

namespace ValleRia.RateApp {
  public class ExactSessionRateAppRule : AbstractSessionRateAppRule {

    private int m_triggerSession;
    public ExactSessionRateAppRule(ISessionIDProvider _provider, int _triggerSession)
    : base(_provider)
    {
      m_triggerSession = _triggerSession;
    }

    public override bool ShouldAllow() {
      // Equality only: with a trigger of 3, session 3 passes while sessions 2 and 4 fail.
      return SessionIDProvider.GetSessionID() == m_triggerSession;
    }
    public override string ToString() {
      return String.Format("{0} triggerSession={1}", GetType().Name, m_triggerSession);
    }
  }
}
