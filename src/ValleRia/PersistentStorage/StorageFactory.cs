/*
 * Hands out storage from a UnityStorageFactory created in the constructor. GetStorage returns
 * whatever that inner factory returns, or null if no inner factory is set.
 */
using ValleRia.PersistentStorage;

namespace ValleRia.PersistentStorage
{
    public class StorageFactory : IStorageFactory
    {
        private IStorageFactory m_innerFactory;

        public StorageFactory()
        {
            m_innerFactory = new UnityStorageFactory();
        }

        public IPersistentStorage GetStorage()
        {
            if (null != m_innerFactory)
            {
                return m_innerFactory.GetStorage();
            }
            return null;
        }
    }
}
