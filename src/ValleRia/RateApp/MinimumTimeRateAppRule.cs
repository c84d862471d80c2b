/*
 * Allows the rate prompt once the cumulative app run time from the duration provider is strictly
 * greater than the configured minimum, so a total exactly equal to it does not pass.
 */
using ValleRia.Application;
using System;

namespace ValleRia.RateApp {
  public class MinimumTimeRateAppRule : AbstractTimeRateAppRule {

    private TimeSpan m_minDuration;
    public MinimumTimeRateAppRule(IAppDurationProvider _durProvider, TimeSpan _minDuration)
    : base(_durProvider)
    {
      m_minDuration = _minDuration;
    }

    public override bool ShouldAllow() {
      return DurationProvider.GetAppDurationCumulative() > m_minDuration;
    }

  }
}
