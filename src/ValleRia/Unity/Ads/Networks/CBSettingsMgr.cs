/*
 * Picks a Chartboost settings manager for the current market, and that manager writes the app id
 * and signature into the matching platform fields of a CBSettings object. The factory returns the
 * iOS, Google Play or Amazon subclass, and each subclass forwards the two setters to that
 * platform's CBSettings methods. The Android and Amazon managers also set the Android platform
 * index in their constructors, so creating one of them changes the shared settings.
 */
using UnityEngine;
using ChartboostSDK;
using ValleRia.Logging;
using ValleRia.Network;
using static ValleRia.Application.PlatformConsts;

namespace ValleRia.Unity.Ads.Networks
{
    /// <summary> 
    /// This class encapsulates all the settings we normally see on the Chartboost's new Settings Panel.
    /// <apiinfo>
    /// http://answers.chartboost.com/entries/22436895-how-do-i-use-the-unity-3d-plugin
    /// </apiinfo>
    /// </summary>

    public static class CBSettingsMgrFactory
    {
        public static AbstractCBSettingsMgr Create(CBSettings _settings, PlatformMarket _currentMarket)
        {
            switch (_currentMarket)
            {
                case PlatformMarket.APPLE:       return new IOSSettingsMgr(_settings);
                case PlatformMarket.GOOGLE_PLAY: return new AndroidSettingsMgr(_settings);
                case PlatformMarket.AMAZON:      return new AmazonSettingsMgr(_settings);
                // Markets other than these three get null, so callers must check before using the
                // manager.
                default:
                    return null;
            }
        }
    }

    public class ChartboostSettingsFactory
    {
        public CBSettings CreateSettings()
        {
            // Built with ScriptableObject.CreateInstance, the Unity way to create ScriptableObject
            // instances, rather than with new.
            CBSettings result = ScriptableObject.CreateInstance<CBSettings>();
            CBSettings.getIOSAppId();
            return result;
        }
    }

    public abstract class AbstractCBSettingsMgr
    {
        /// <summary>
        /// Held for the subclasses, which reach it only through the protected Settings property.
        /// </summary>
        private CBSettings m_settings;

        public AbstractCBSettingsMgr(CBSettings _settings)
        {
            m_settings = _settings;
        }

        public abstract void SetAppID(string _id);
        public abstract void SetAppSignature(string _signature);
        protected CBSettings Settings { get { return m_settings; }}
    }

    public class IOSSettingsMgr : AbstractCBSettingsMgr
    {
        public IOSSettingsMgr(CBSettings _settings) : base(_settings)
        {
        }

        public override void SetAppID(string _id)
        {
            Settings.SetIOSAppId(_id);
        }

        public override void SetAppSignature(string _signature)
        {
            Settings.SetIOSAppSecret(_signature);
        }
    }

    public class AndroidSettingsMgr : AbstractCBSettingsMgr
    {
        public AndroidSettingsMgr(CBSettings _settings) : base(_settings)
        {
            // Google Play uses platform index 0 and Amazon uses 1; both write the same Android
            // index field.
            Settings.SetAndroidPlatformIndex(0);
        }

        public override void SetAppID(string _id)
        {
            Settings.SetAndroidAppId(_id);
        }

        public override void SetAppSignature(string _signature)
        {
            Settings.SetAndroidAppSecret(_signature);
        }
    }

    public class AmazonSettingsMgr : AbstractCBSettingsMgr
    {
        public AmazonSettingsMgr(CBSettings _settings) : base(_settings)
        {
            Settings.SetAndroidPlatformIndex(1);
        }

        public override void SetAppID(string _id)
        {
            Settings.SetAmazonAppId(_id);
        }

        public override void SetAppSignature(string _signature)
        {
            Settings.SetAmazonAppSecret(_signature);
        }
    }
}
