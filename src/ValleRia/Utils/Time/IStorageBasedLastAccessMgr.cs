/*
 * Adds a call that updates the stored last access time in UTC.
 */
namespace ValleRia.Utils.Time
{
	public interface IStorageBasedLastAccessMgr : ILastAccessProvider
	{
		void UpdateLastAccessUTC();
	}
}
