/*
 * Keeps the last-access time in persistent storage as a UTC Unix timestamp and reads it back from
 * there. New values come from an inner provider and are written by DoUpdateValue. The constructor
 * calls UpdateLastAccessUTC at once.
 */
namespace ValleRia.Utils.Time
{
    public class StorageBasedLastAccessProvider : AbstractLastAccessMgr
    {
        private const string kLastAccess = "sw_last_access_device_time";
        private ValleRia.PersistentStorage.IPersistentStorage m_storage;
        private ILastAccessProvider m_internalProvider;
        public StorageBasedLastAccessProvider(ValleRia.PersistentStorage.IPersistentStorage _storage, ILastAccessProvider _internalProvider,
            LastAccessUpdatePolicy _policy)
            : base(_policy)
        {
            m_storage = _storage;
            m_internalProvider = _internalProvider;
            UpdateLastAccessUTC();
        }
        public override System.DateTime LastAccessUTC
        {
            get
            {
                // With no stored value, the timestamp defaults to 0.
                long unixTimestamp = m_storage.Get(kLastAccess, (long)0);
                return ValleRia.Utils.Date.DateUtils.dateFromUNIXTimestampUTC(unixTimestamp);
            }
        }
        protected override void DoUpdateValue()
        {
            // Stores the inner provider's time as a Unix timestamp under the single fixed key.
            m_storage.Set(kLastAccess, ValleRia.Utils.Date.DateUtils.GetUNIXTimestampUTC(GetNewValue()));
        }
        protected override System.DateTime GetNewValue()
        {
            return m_internalProvider.LastAccessUTC;
        }
    }
}
