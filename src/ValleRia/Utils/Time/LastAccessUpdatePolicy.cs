/*
 * Choices for updating last access: always, only if more recent, or only if less recent;
 * AlwaysUpdate is 0.
 */
namespace ValleRia.Utils.Time
{
	public enum LastAccessUpdatePolicy
	{
		AlwaysUpdate,
		IfMoreRecent,
		IfLessRecent
	}
}
