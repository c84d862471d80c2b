/*
 * Base for block rules that read shared rating data. It stores the value provider and exposes it
 * to subclasses through ValueProvider.
 */
namespace ValleRia.RateApp
{
    public abstract class AbstractBlockRule : IRateAppBlockRule
    {
        private ICommonValueProvider m_valueProvider;

        public abstract bool ShouldBlock();

        public AbstractBlockRule(ICommonValueProvider _valueProvider)
        {
            m_valueProvider = _valueProvider;
        }

        protected ICommonValueProvider ValueProvider { get { return m_valueProvider; } }
    }
}
