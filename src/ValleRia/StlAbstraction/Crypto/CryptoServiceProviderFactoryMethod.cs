namespace ValleRia.StlAbstraction.Crypto {
    public class CryptoServiceProviderFactoryMethod {
        /// <summary>
        /// Returns a factory that provides the standard implementation of the ICryptoServiceProvider interface
        /// </summary>
        public CryptoServiceProviderFactoryMethod() {}
        /// <summary>
        /// Single place to choose the crypto implementation. Currently it always returns the
        /// standard one.
        /// </summary>
        public static ICryptoServiceProviderFactory Create() {
            return new StandardCryptoServiceProviderFactory();
        }
    }
}
