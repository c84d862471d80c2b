/*
 * Wraps a platform device-info provider and adds the library version and a list of resource
 * categories. Each device property reads through to the wrapped provider on every access.
 * GetSerializationData flattens these properties and the two added values into one dictionary
 * under fixed snake_case keys, then copies the metadata entries on top.
 */
using System;
using System.Collections.Generic;

using ValleRia.DeviceInfo;
using ValleRia.Serialization;
using ValleRia.Utils.String;

namespace Brimenex.DeviceInfo
{
	public class LuminusDeviceInfoProvider : ILuminusDeviceInfoProvider
	{
		private const string TypeKey = "type";
		private const string DeviceIdKey = "device_id";
		private const string DeviceLanguageKey = "device_lang";
		private const string DeviceTokenKey = "device_token";
		private const string ResourceCategoriesKey = "resource_categories";
		private const string ModelKey = "model";
		private const string MarketKey = "market";
		private const string ScreenResolutionsKey = "screen_resolutions";
		private const string LuminusVersionKey = "luminus_version";

		private IDeviceInfoProvider m_deviceInfo;
		private string m_luminusVersion;
		private IList<string> m_resourceCategories;

		/// <summary>
		/// A missing version and category list default to an empty string and a new empty list, so
		/// with these constructors neither value is null.
		/// </summary>
		public LuminusDeviceInfoProvider(IDeviceInfoProvider _deviceInfo) : this(_deviceInfo, String.Empty, new List<string>())
		{
		}

		public LuminusDeviceInfoProvider(IDeviceInfoProvider _deviceInfo, string _luminusVersion) : this(_deviceInfo, _luminusVersion, new List<string>())
		{
		}

		public LuminusDeviceInfoProvider(IDeviceInfoProvider _deviceInfo, string _luminusVersion, IList<string> _resourceCategories)
		{
			m_deviceInfo = _deviceInfo;
			m_luminusVersion = _luminusVersion;
			m_resourceCategories = _resourceCategories;
		}

		public string AppVersion { get { return m_deviceInfo.AppVersion; } }
		public string Type { get { return m_deviceInfo.Type; } }
		public string DeviceId { get { return m_deviceInfo.DeviceId; } }
		public string DeviceLanguage { get { return m_deviceInfo.DeviceLanguage; } }
		public string DeviceToken { get { return m_deviceInfo.DeviceToken; } }
		public string Model { get { return m_deviceInfo.Model; } }
		public string Market { get { return m_deviceInfo.Market; } }
		public IList<string> ScreenResolutions { get { return m_deviceInfo.ScreenResolutions; } }
		/// <summary>
		/// Virtual, so a subclass can change which extra entries end up in the serialized data.
		/// </summary>
		public virtual IDictionary<string, string> Metadata { get { return m_deviceInfo.Metadata; } }
		public string LuminusVersion { get { return m_luminusVersion; } }
		public IList<string> ResourceCategories { get { return m_resourceCategories; } }

		public SerializationData GetSerializationData()
		{
			Dictionary<string, object> props = new Dictionary<string, object>();
			props[TypeKey] = Type;
			props[DeviceIdKey] = DeviceId;
			props[DeviceLanguageKey] = DeviceLanguage;
			props[DeviceTokenKey] = DeviceToken;
			props[ModelKey] = Model;
			props[MarketKey] = Market;
			props[ScreenResolutionsKey] = ScreenResolutions;
			props[LuminusVersionKey] = LuminusVersion;
			props[ResourceCategoriesKey] = ResourceCategories;
			// Metadata is written last through the indexer, so an entry whose key matches a fixed
			// key such as "model" replaces that value.
			foreach(KeyValuePair<string, string> kv in Metadata)
			{
				props[kv.Key] = kv.Value;
			}
			return new SerializationData(props);
		}
	}
}
