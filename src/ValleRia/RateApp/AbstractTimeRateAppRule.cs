/*
 * Base for rate-prompt allow rules that decide from app run time; it keeps the duration provider
 * for subclasses, and its own ShouldAllow answers false.
 */
using ValleRia.Application;


namespace ValleRia.RateApp {
  public abstract class AbstractTimeRateAppRule : IRateAppAllowRule {

    private IAppDurationProvider m_durProvider;
    public AbstractTimeRateAppRule(IAppDurationProvider _durProvider) {
      m_durProvider = _durProvider;
    }

    protected IAppDurationProvider DurationProvider {
      get {
        return m_durProvider;
      }
    }

    public virtual bool ShouldAllow() {
      return false; 
    }
  }
}
