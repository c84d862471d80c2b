namespace ValleRia.DeviceInfo {
	/// <summary>
	/// A <see cref="IDeviceIDProvider"/> implementation that uses an index as a base for device ids.
	/// </summary>
	public class ByIndexDeviceIDProvider : IDeviceIDProvider {
		private IDeviceIDProvider m_decoratedProvider;
		private long m_offset;
		private int m_index;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.ByIndexDeviceIDProvider"/> class.
		/// </summary>
		/// <param name="_offset">The offset to add to the given index.</param>
		/// <param name="_index">The index that will be used as a base for the ids.</param>
		public ByIndexDeviceIDProvider( long _offset, int _index ) : this(null, _offset, _index) {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.ByIndexDeviceIDProvider"/> class with a decorated provider.
		/// </summary>
		/// <param name="_decoratedProvider">An <see cref="IDeviceIDProvider"/> to decorate index-based ids with.</param>
		/// <param name="_offset">The offset to add to the given index.</param>
		/// <param name="_index">The index that will be used as a base for the ids.</param>
		public ByIndexDeviceIDProvider(IDeviceIDProvider _decoratedProvider, long _offset, int _index) {
			m_decoratedProvider = _decoratedProvider;
			m_offset = _offset;
			m_index = _index;
		}

		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id.</value>
		public string DeviceId {
			get {
				string id = string.Empty;
				if (m_decoratedProvider != null) {
					// The "$" separator is added only when a decorated provider exists, so an id
					// with no decoration is just the number.
					id = m_decoratedProvider.DeviceId + "$";
				}
				// The sum is a long, so an int index cannot overflow it unless the offset is near
				// long.MaxValue. Example: offset 1000 and index 5 give "1005", or "abc$1005" when
				// the decorated provider returns "abc".
				return id + (m_offset + m_index).ToString();
			}
		}
	}
}
