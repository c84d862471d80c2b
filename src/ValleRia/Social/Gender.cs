/*
 * Gender values, with UNKNOWN as 0 and so the default.
 */
namespace ValleRia.Social
{
	public enum Gender
	{
		UNKNOWN,
		MALE,
		FEMALE
	}
}
