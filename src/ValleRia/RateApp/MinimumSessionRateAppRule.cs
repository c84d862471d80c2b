/*
 * Allows the rate prompt from a given session onward, comparing the provider's current session ID
 * with a configured minimum.
 */
using ValleRia.Application;
using System;

namespace ValleRia.RateApp {
  public class MinimumSessionRateAppRule : AbstractSessionRateAppRule {

    private int m_minTriggerSession;
    public MinimumSessionRateAppRule(ISessionIDProvider _provider, int _minTriggerSession)
    : base(_provider)
    {
      m_minTriggerSession = _minTriggerSession;
    }

    public override bool ShouldAllow() {
      // Inclusive comparison: with a minimum of 5, sessions 5, 6 and later pass, and session 4
      // fails.
      return SessionIDProvider.GetSessionID() >= m_minTriggerSession;
    }
    public override string ToString() {
      return String.Format("{0} minTriggerSession={1}", GetType().Name, m_minTriggerSession);
    }
  }
}
