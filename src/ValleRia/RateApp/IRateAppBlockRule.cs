/*
 * A single rule that reports whether rating should be blocked.
 */
namespace ValleRia.RateApp
{
	public interface IRateAppBlockRule
	{
		bool ShouldBlock();
	}
}
