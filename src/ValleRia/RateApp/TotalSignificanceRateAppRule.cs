/*
 * Allows the rate prompt once the accumulated significance points of custom events, read from the
 * common value provider, reach a configured threshold.
 */
using ValleRia.Application;
using System;

namespace ValleRia.RateApp {
  public class TotalSignificanceRateAppRule : IRateAppAllowRule {

    private ICommonValueProvider m_valueProvider;
    private int m_minSignificance;
    public TotalSignificanceRateAppRule(ICommonValueProvider _valueProvider, int _minSignificance)
    {
      m_valueProvider  = _valueProvider;
      m_minSignificance = _minSignificance;
    }

    public bool ShouldAllow() {
      // Inclusive comparison: with a threshold of 10, a score of 10 passes and a score of 9 fails.
      return m_valueProvider.GetTotalSignificanceOfCustomEvents() >= m_minSignificance;
    }

    public override string ToString() {
      return String.Format("{0} points={1}", GetType().Name, m_minSignificance);
    }
  }
}
