/*
 * Produces an ICryptoServiceProvider through Create.
 */
namespace ValleRia.StlAbstraction.Crypto
{
	public interface ICryptoServiceProviderFactory
	{
		ICryptoServiceProvider Create();
	}
}
