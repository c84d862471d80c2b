using System.Collections.Generic;

namespace ValleRia.DeviceInfo {

/// <summary>
/// A read-only interface which specifies several fields to test device.
/// </summary>
public interface IDeviceInfoProvider {
	
	// Device

	string AppVersion { get; }
	
	/// <summary>
	/// Gives the device's identifiers, language, token, model, market, screen resolutions and
	/// metadata.
	/// </summary>
	string Type { get; }

	string DeviceId { get; }

	string DeviceLanguage { get; }

	string DeviceToken { get; }

	string Model { get; }

	string Market { get; }

	/// <summary>
	/// A device can report more than one screen resolution.
	/// </summary>
	IList<string> ScreenResolutions { get; }
	
	IDictionary<string, string> Metadata { get; }
}

} // namespace ValleRia.DeviceInfo
