/*
 * Contract exposing one AuthMethodInfo through a read-only property, with no setter.
 */
namespace Brimenex.Authentication {
	public interface ISelectedAuthMethodProvider {
		AuthMethodInfo AuthenticationInfo { get; }
	}
}
