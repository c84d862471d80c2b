/*
 * A storage factory whose GetStorage builds a new SharedPreferencesAdapter on each call, so
 * callers never share one instance.
 */
namespace ValleRia.PersistentStorage
{
    public class UnityStorageFactory : IStorageFactory
    {
        public UnityStorageFactory()
        {

        }
        #region IStorageFactory

        public IPersistentStorage GetStorage()
        {
            return new SharedPreferencesAdapter();
        }

        #endregion
    }
}
