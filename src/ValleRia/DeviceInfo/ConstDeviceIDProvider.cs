namespace ValleRia.DeviceInfo {
	/// <summary>
	/// A Constant device id provider.
	/// </summary>
	public class ConstDeviceIDProvider : IDeviceIDProvider {
		private string m_id;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.ConstDeviceIDProvider"/> class.
		/// </summary>
		/// <param name="_deviceID">The constant device id.</param>
		public ConstDeviceIDProvider(string _deviceID) {
			// Stored as given, null included; DeviceId returns it unchanged.
			m_id = _deviceID;
		}

		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id.</value>
		public string DeviceId {
			get { return m_id; }
		}
	}
}
