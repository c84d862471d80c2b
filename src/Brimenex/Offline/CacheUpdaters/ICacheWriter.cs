/*
 * Contract that caches data from an event and returns a bool result.
 */
using ValleRia.Events;

namespace Brimenex.Offline.CacheUpdaters
{
	public interface ICacheWriter
	{
		bool Cache(Event _ev);
	}
}
