/*
 * Whether a version bound includes its endpoint, excludes it, or is absent.
 */
namespace Brimenex.Migration
{
	public enum VersionLimitPolicy {
		Inclusive,
		NotInclusive,
		None
	}
}
