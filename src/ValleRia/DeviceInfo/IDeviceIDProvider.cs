namespace ValleRia.DeviceInfo {


/// <summary>
/// Abstracts access to the device ID. This will be decoupled from the 
/// <see cref="IDeviceInfoProvider"/> and will be used for analytics and stuff
/// that do not need all 12 bloody properties of <see cref="IDeviceInfoProvider" />.
/// </summary>

public interface IDeviceIDProvider {

	/// <summary>
	/// Gets the device identifier.
	/// </summary>
	string DeviceId { get; }
}

} // ValleRia.DeviceInfo
