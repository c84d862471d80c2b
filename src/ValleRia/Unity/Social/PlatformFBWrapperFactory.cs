using ValleRia.Social;

namespace ValleRia.Unity.Social
{
    /// <summary>
    /// A utility class providing a factory method to create a platform specific implementation of IFBWrapper
    /// </summary>
    public class PlatformFBWrapperFactory : IFBWrapperFactory
    {
        #region public methods

        public IFBWrapper CreateWrapper()
        {
            // One common implementation is used on every platform.
            return new FBWrapperCommon();
        }

        #endregion
    }
}
