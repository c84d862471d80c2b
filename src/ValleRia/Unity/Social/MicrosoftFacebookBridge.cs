
/*
 * Holds the static IFB factory that FBWrapperWindows asks for a new IFB on every call.
 */
namespace ValleRia.Unity.Social
{
    public class MicrosoftFacebookBridge
    {
        public static IFBFactory FBFactory
        {
            get;
            set;
        }
    }
}
