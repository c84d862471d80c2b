/*
 * Compares a named value, fetched from the provider on every check, against a fixed base value
 * using a combinable ComparisonRule.
 */
using System;

namespace ValleRia.RateApp
{
    public class NumberBasedRule<T>
    where T : System.IComparable<T>
    {
        private INumericValueProvider m_valueProvider;
        private string m_valueID;
        private T m_baseValue;
        private ComparisonRule m_comparisonRule;

        public NumberBasedRule(INumericValueProvider _valueProvider, string _valueID, T _baseValue, ComparisonRule _rule)
        {
            m_valueProvider = _valueProvider;
            m_valueID = _valueID;
            m_baseValue = _baseValue;
            m_comparisonRule = _rule;
        }

        /// <summary>
        /// Each flag set in the rule is tested in turn, and the first match returns true, so
        /// combined flags act as "or". Example: with GreaterThan and EqualTo set and a base of 5,
        /// the values 5 and 7 are true and 3 is false. Equality uses Equals, while the ordering
        /// tests use CompareTo.
        /// </summary>
        public bool IsTrue()
        {
            T value = m_valueProvider.GetValue<T>(m_valueID);

            if ((m_comparisonRule & ComparisonRule.EqualTo) == ComparisonRule.EqualTo &&
                value.Equals(m_baseValue))
            {
                return true;
            }

            if ((m_comparisonRule & ComparisonRule.GreaterThan) == ComparisonRule.GreaterThan &&
                value.CompareTo(m_baseValue) > 0)
            {
                return true;
            }

            if ((m_comparisonRule & ComparisonRule.LowerThan) == ComparisonRule.LowerThan &&
                value.CompareTo(m_baseValue) < 0)
            {
                return true;
            }
            
            return false;
        }

        public override string ToString()
        {
            return string.Format("{0} valueID={1} baseValue={2} comparison={3}", GetType().Name, m_valueID, m_baseValue, m_comparisonRule); 
        }
    }
}
