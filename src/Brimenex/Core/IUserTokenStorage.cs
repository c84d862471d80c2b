/*
 * Redeclares UserToken with a setter, hiding the read-only base property.
 */
namespace Brimenex.Core {
	public interface IUserTokenStorage : IUserTokenProvider {
		new string UserToken { get; set; }
	}
}
