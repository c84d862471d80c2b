using System.Collections.Generic;

namespace ValleRia.DeviceInfo {
	/// <summary>
	/// Mock device info provider.
	/// </summary>
	public class MockDeviceInfoProvider : IDeviceInfoProvider {
		private IDictionary<string, object> m_data;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.MockDeviceInfoProvider"/> class with empty data.
		/// </summary>
		public MockDeviceInfoProvider() : this(new Dictionary<string, object>()) {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.MockDeviceInfoProvider"/> class.
		/// </summary>
		/// <param name="_data">The data to serve as device info.</param>
		public MockDeviceInfoProvider(IDictionary<string, object> _data) {
			m_data = _data;
		}

		private T Get<T>(string _key, T _default) {
			// A key that is present but holds a value of another type throws InvalidCastException;
			// only a missing key falls back to the default.
			return m_data.ContainsKey(_key) ? (T)m_data[_key] : _default;
		}

		/// <summary>
		/// Gets the app version.
		/// </summary>
		/// <value>The app version as informed by the mock data.</value>
		public string AppVersion {
			get { return Get("app_version", string.Empty); }
		}	

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type as informed by the mock data.</value>
		public string Type {
			get { return Get("type", string.Empty); }
		}	
			
		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id as informed by the mock data.</value>
		public string DeviceId {
			get { return Get("device_id", string.Empty); }
		}		
				
		/// <summary>
		/// Gets the device's language.
		/// </summary>
		/// <value>The device's language as informed by the mock data.</value>
		public string DeviceLanguage {
			get { return Get("device_language", string.Empty); }
		}	

		/// <summary>
		/// Gets the device token.
		/// </summary>
		/// <value>The device token.</value>
		public string DeviceToken {
			get { return Get("device_token", string.Empty); }
		}

		/// <summary>
		/// Gets the device's model.
		/// </summary>
		/// <value>The device's model as informed by the mock data.</value>
		public string Model {
			get { return Get("model", string.Empty); }
		}	
					
		/// <summary>
		/// Gets the device's app store.
		/// </summary>
		/// <value>The device's app store as informed by the mock data.</value>
		public string Market {
			get { return Get("market", string.Empty); }
		}	
					
		/// <summary>
		/// Gets the supported resolutions.
		/// </summary>
		/// <value>The device's supported resolutions as informed by the mock data.</value>
		public IList<string> ScreenResolutions {
			// When the key is missing, each read builds a new empty list, so changes to it are not
			// kept.
			get { return Get<IList<string>>("screen_resolutions", new List<string>()); }
		}
			
		/// <summary>
		/// Gets the extra, non-standard device info.
		/// </summary>
		/// <value>The device's extra, non-standard info as informed by the mock data.</value>
		public IDictionary<string, string> Metadata {
			// When the key is missing, each read builds a new empty dictionary, so changes to it
			// are not kept.
			get { return Get<IDictionary<string, string>>("metadata", new Dictionary<string, string>()); }
		}
	}
}
