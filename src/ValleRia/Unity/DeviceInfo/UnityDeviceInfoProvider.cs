using ValleRia.Core;
using ValleRia.DeviceInfo;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The purpose of this class is to provide the base application information to the analytics system.
/// 
/// In here we keep static information that doesn't change in the device between sessions, for example the version of the game, the language, the type, etc.
/// The only metric that is calculated dynamically is the ID
/// </summary>
namespace ValleRia.Unity.DeviceInfo
{
    /// <summary>
    /// Collects device details once at construction and hands them to analytics; only the device id
    /// is read from the id provider on every access.
    /// </summary>
    public class UnityDeviceInfoProvider : IDeviceInfoProvider
    {
        private IDeviceIDProvider m_provider;
        private string m_language;
        private string m_deviceModel;
        private List<string> m_resolutions;
        private Dictionary<string, string> m_metadata;

        public UnityDeviceInfoProvider() : this(new UnityDeviceIDProvider())
        {
        }

        /// <summary>
        /// Constructs this provider with the given <see cref="IDeviceIDProvider"/>
        /// </summary>
        /// <param name="_idProvider">The Id provider that will be used to generate this device's ID</param>
        public UnityDeviceInfoProvider(IDeviceIDProvider _idProvider)
        {
            m_provider = _idProvider;
            m_language = UnityEngine.Application.systemLanguage.ToString();
            m_deviceModel = SystemInfo.deviceModel;
            // Each resolution becomes "widthxheight", so a 1920 by 1080 mode gives "1920x1080", in
            // the order Screen.resolutions reports them.
            m_resolutions = new List<Resolution>(Screen.resolutions).Select((res) => res.width.ToString() + 'x' + res.height.ToString()).ToList();
            
            // in principle we can modify the metadata of this device in place
            m_metadata = new Dictionary<string, string>
            {
                { "os", SystemInfo.operatingSystem },
                { "processor_count", SystemInfo.processorCount.ToString() },
                { "unity_version", UnityEngine.Application.unityVersion },
            };
        }

        /// <inheritdoc />
        public string AppVersion
        {
            get { return SW.AppHelper.Version; }
        }

        /// <inheritdoc />
        public string Type
        {
            get { return SW.CurrentPlatformName; }
        }

        /// <inheritdoc />
        public string DeviceId
        {
            get { return m_provider.DeviceId; }
        }

        /// <inheritdoc />
        public string DeviceLanguage
        {
            get { return m_language; }
        }

        /// <inheritdoc />
        public string Model
        {
            get { return m_deviceModel; }
        }

        /// <inheritdoc />
        public IList<string> ScreenResolutions
        {
            get { return m_resolutions; }
        }

        /// <inheritdoc />
        public IDictionary<string, string> Metadata
        {
            get { return m_metadata; }
        }

        public string Market {
            get {
                return SW.CurrentPlatformMarketName;
            }
        }
        /// <summary>
        /// No push token is gathered here, so this is always the empty string.
        /// </summary>
        public string DeviceToken {
            get {
                return string.Empty;
            }
        }
    }
}
