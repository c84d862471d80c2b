/*
 * Keeps one untyped constructor argument. Each time TokenProvider is read, it casts that argument
 * to string and builds a new AndroidTokenProvider from it.
 */
namespace ValleRia.PushNotifications
{
    public class TokenProviderFactory : ITokenProviderFactory
    {
        #region Private Fields

        private object m_param;

        #endregion
        #region Constructor

        public TokenProviderFactory(object _param)
        {
            m_param = _param;
        }

        #endregion
        #region Public Methods

        public ITokenProvider TokenProvider
        {
            get { return new AndroidTokenProvider(GetConfig<string>()); }
        }

        #endregion
        #region Private Methods

        private T GetConfig<T>()
        {
            // A null parameter comes back as null. A non-null parameter of another type throws
            // InvalidCastException here.
            return (T) m_param;
        }

        #endregion
    }
}
