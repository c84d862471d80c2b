/*
 * Activates a migration by comparing a string game metric with a configured value, using one of
 * four match rules: equal, not equal, contains, or does not contain.
 */
using System;
using Brimenex.Core;

namespace Brimenex.Migration
{
    public class StringMetricBasedMigrationChecker : IMigrationActiveChecker
    {
        public enum MatchCriteria
        {
            EqualTo,
            NotEqualTo,
            Contains,
            NotContains
        }


        private string m_metricID;
        private string m_value;
        private MatchCriteria m_criteria;


        public StringMetricBasedMigrationChecker( string _metric, string _value, MatchCriteria _criteria )
        {
            m_metricID = _metric;
            m_value = _value;
            m_criteria = _criteria;
        }


        public bool ShouldActivateMigration
        {
            get
            {
                // An unset metric reads as an empty string. So EqualTo with "" matches unset
                // metrics, and NotContains with any non-empty value passes for them.
                string value = Dradatia.Instance.GameMetricsMgr.GetMetric( m_metricID, string.Empty );

                switch( m_criteria )
                {
                    case MatchCriteria.EqualTo:
                        return value == m_value;

                    case MatchCriteria.NotEqualTo:
                        return value != m_value;

                    case MatchCriteria.Contains:
                        // string.Contains is ordinal and case-sensitive. An empty configured value
                        // makes Contains always true and NotContains always false.
                        return value.Contains( m_value );

                    case MatchCriteria.NotContains:
                        return ! value.Contains( m_value );

                    default:
                        // Reached only for a value outside the four named members, such as an
                        // integer cast to MatchCriteria.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
