/*
 * Collection of ExpiringAccessInfo keyed by string ID, whose ToString dumps every item for
 * logging.
 */
using ValleRia.Collections;
using ValleRia.Logging;

namespace Brimenex.ExpiringAccess
{
	public class ExpiringAccessInfoCollection : CollectionByStringID<ExpiringAccessInfo>
	{
		public override string ToString ()
		{
			return string.Format("[ExpiringAccessInfoCollection: Content={0}]", AllItems.Dump());
		}
	}
}
