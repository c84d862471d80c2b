/*
 * Event describing a storage change: what kind of change it is and which key it affects. The
 * single-argument constructor leaves Key null, for changes not tied to one key.
 */
using ValleRia.Events;

namespace ValleRia.PersistentStorage
{
    public class StorageEntryChange : Event
    {
        public const string EVENT_ID = "StorageEntryChange";

        public enum ChangeType
        {
            Modified,
            Removed,
            RemovedAll,
        }

        private string m_key;
        private ChangeType m_changeType;

        public StorageEntryChange(ChangeType _type) :
            this(_type, null)
        {
        }

        /// <summary>
        /// EVENT_ID is passed to the base so that receivers can match the event type before
        /// casting.
        /// </summary>
        public StorageEntryChange(ChangeType _type, string _key) : 
            base(EVENT_ID)
        {
            m_changeType = _type;
            m_key = _key;
        }

        public ChangeType ModificationType { get { return m_changeType; } }
        public string Key { get { return m_key; } }

        public override string ToString()
        {
            return string.Format("[StorageEntryChange: ModificationType={0}, Key={1}]", ModificationType, Key);
        }
    }
}
