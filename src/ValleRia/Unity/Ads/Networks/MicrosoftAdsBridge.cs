using UnityEngine;

namespace ValleRia.Unity.Ads.Networks
{
    public class MicrosoftAdsBridge
    {
        public MicrosoftAdsBridge()
        {
        }

        /// <summary>
        /// Set this field BEFORE the MicrosoftAdsBridge plugin is loaded, ideally in Awake().
        /// </summary>
        public static IInterstitialAdFactory InterstitialAdFactory { get; set; }
    }
}
