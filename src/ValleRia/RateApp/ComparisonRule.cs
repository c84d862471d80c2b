/*
 * Bit flags for comparisons; the combined rules OR two bits, so LowerOrEqual is 2 | 4 = 6, and no
 * member is 0.
 */
namespace ValleRia.RateApp
{
	[System.Flags()]
	public enum ComparisonRule
	{
		EqualTo = 2,
		LowerThan = 4,
		GreaterThan = 8,
		LowerOrEqual = EqualTo | LowerThan,
		GreaterOrEqual = EqualTo | GreaterThan
	}
}
