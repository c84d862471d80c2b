/*
 * Compares a string game metric with a fixed value under one of four criteria. The metric is read
 * again on every check, so the result follows current metric state.
 */
using System;

namespace ZENLALIA.Migration
{
    public class StringMetricBasedMigrationChecker : IMigrationActiveChecker
    {
        public enum MatchCriteria
        {
            EqualTo , NotEqualTo, Contains , NotContains
        }

        private string m_metricID;
        private string m_value;
        private MatchCriteria m_criteria;
	    
        public StringMetricBasedMigrationChecker ( string _metric , string _value , MatchCriteria _criteria )
        {
            m_metricID = _metric;
            m_value = _value;
            m_criteria = _criteria;
        }
	
        public bool ShouldActivateMigration
        {
            get
            {
                // A missing metric reads as an empty string. For example, NotEqualTo "x" passes
                // when the metric was never set, and Contains "x" fails.
                var metricValue = Brimenex.Core.Luminus.Instance.GameMetricsMgr.GetMetric( m_metricID , string.Empty );

                switch (m_criteria)
                {
                    case MatchCriteria.EqualTo:
                        return metricValue == m_value;

                    case MatchCriteria.NotEqualTo:
                        return metricValue != m_value;

                    case MatchCriteria.Contains:
                        // String.Contains compares ordinally, so the match is case-sensitive.
                        return metricValue.Contains ( m_value );

                    case MatchCriteria.NotContains:
                        return ! metricValue.Contains ( m_value );

                    default:
                        // Reached only for a value outside the four declared criteria, such as an
                        // integer cast to MatchCriteria.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
