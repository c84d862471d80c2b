/*
 * Allow rule that allows when the named numeric value satisfies the configured comparison, using
 * NumberBasedRule.IsTrue unchanged.
 */
namespace ValleRia.RateApp
{
    public class NumberBasedAllowRule<T> : NumberBasedRule<T>, IRateAppAllowRule
    where T : System.IComparable<T>
    {
        public NumberBasedAllowRule(INumericValueProvider _valueProvider, string _valueID, T _baseValue, ComparisonRule _rule) :
            base(_valueProvider, _valueID, _baseValue, _rule)
        {
        }
        
        public bool ShouldAllow()
        {
            return IsTrue();
        }
    }
}
