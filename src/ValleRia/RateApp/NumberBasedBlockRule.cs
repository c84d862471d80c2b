/*
 * Block rule that blocks when the named numeric value satisfies the configured comparison, using
 * NumberBasedRule.IsTrue unchanged.
 */
namespace ValleRia.RateApp
{
    public class NumberBasedBlockRule<T> : NumberBasedRule<T>, IRateAppBlockRule
    where T : System.IComparable<T>
    {
        public NumberBasedBlockRule(INumericValueProvider _valueProvider, string _valueID, T _baseValue, ComparisonRule _rule) :
            base(_valueProvider, _valueID, _baseValue, _rule)
        {
        }
        
        public bool ShouldBlock()
        {
            return IsTrue();
        }
    }
}
