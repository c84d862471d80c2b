/*
 * Factory that returns a new StandardCryptoServiceProvider from every Create call.
 */
namespace ValleRia.StlAbstraction.Crypto {
    public class StandardCryptoServiceProviderFactory : ICryptoServiceProviderFactory {
        public StandardCryptoServiceProviderFactory() {}

        public ICryptoServiceProvider Create() { return new StandardCryptoServiceProvider(); }
    }
}
