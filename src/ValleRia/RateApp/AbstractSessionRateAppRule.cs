/*
 * Base for rate-prompt allow rules that decide from the current session ID; it keeps the provider
 * for subclasses, and its own ShouldAllow answers false.
 */
using ValleRia.Application;
using ValleRia.Utils.Date;

namespace ValleRia.RateApp {
  public abstract class AbstractSessionRateAppRule : IRateAppAllowRule {

    private ISessionIDProvider m_sessionProvider;
    public AbstractSessionRateAppRule(ISessionIDProvider _sessionProvider) {
      m_sessionProvider = _sessionProvider;
    }

    protected ISessionIDProvider SessionIDProvider {
      get {
        return m_sessionProvider;
      }
    }

    public virtual bool ShouldAllow() {
      return false; 
    }
  }
}
