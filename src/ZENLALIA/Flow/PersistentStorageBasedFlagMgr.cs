/*
 * Stores per-device boolean flags in the IPersistentStorage passed to the constructor, saving 1
 * for true and 0 for false.
 */
using ValleRia.PersistentStorage;

namespace ZENLALIA.Flow
{
	public class PersistentStorageBasedFlagMgr : IPerDeviceFlagMgr, IFlagMgr
	{
		private IPersistentStorage m_storage;

		public PersistentStorageBasedFlagMgr(IPersistentStorage _storage)
		{
			m_storage = _storage;
		}

		public bool GetFlag(string _flagID)
		{
			return m_storage.Get<int>(_flagID, 0) == 1;
		}

		public void SetFlagValue(string _flagID, bool _val)
		{
			// The value is written on every call, even when it is unchanged.
			m_storage.Set(_flagID, _val ? 1 : 0);
		}

		public void SetFlagTrue(string _flagID)
		{
			SetFlagValue(_flagID, true);
		}
	}
}
