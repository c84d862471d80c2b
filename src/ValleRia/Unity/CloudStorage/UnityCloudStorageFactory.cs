using Prime31;
using ValleRia.Async;
using ValleRia.Async.Promise;
using ValleRia.CloudStorage;
using ValleRia.Logging;
using ValleRia.UI.Messaging;
using UnityEngine;

namespace ValleRia.Unity.CloudStorage
{
    public class UnityCloudStorageFactory : ICloudStorageFactory
    {
        #region ICloudStorageFactory
        /// <summary>
        /// This factory always returns null, so callers get no storage from it.
        /// </summary>
        public ICloudStorage GetStorage()
        {
            return null;
        }
        #endregion
    }
}
