/*
 * A single rule that reports whether rating should be allowed.
 */
namespace ValleRia.RateApp
{
	public interface IRateAppAllowRule
	{
		bool ShouldAllow();
	}
}
