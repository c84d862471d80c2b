using System;

namespace ValleRia.DeviceInfo {
	/// <summary>
	/// <see cref="IDeviceIDProvider"/> implementation that provides random device ids.
	/// </summary>
	public class RandomDeviceIDProvider : IDeviceIDProvider {
		///<summary>Constructor.</summary>
		public RandomDeviceIDProvider() {
		}
	
		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id.</value>
		public string DeviceId {
			// Each read returns a new GUID, so two reads never match; callers that need a stable
			// id must keep the first value.
			get { return Guid.NewGuid().ToString(); }
		}
	}
}
