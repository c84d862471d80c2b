/*
 * Serializable device info that adds a Luminus version string and a list of resource categories.
 */
using System.Collections.Generic;
using ValleRia.DeviceInfo;
using ValleRia.Serialization;

namespace Brimenex.DeviceInfo {
	public interface ILuminusDeviceInfoProvider : IDeviceInfoProvider, ISerializable {
		string LuminusVersion { get; }
		IList<string> ResourceCategories { get; }
	}
}
