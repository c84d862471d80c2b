/*
 * Implements ICloudStorageFactory, but GetStorage returns null, so callers get no storage object
 * from it.
 */
using Prime31;
using ValleRia.CloudStorage;
using ValleRia.Logging;
using UnityEngine;

namespace ValleRia.Unity.CloudStorage
{
    public class UnityCloudStorageFactory : ICloudStorageFactory
    {
        #region ICloudStorageFactory
        public ICloudStorage GetStorage()
        {
            return null;
        }
        #endregion
    }
}
