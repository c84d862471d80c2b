using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ValleRia.DeviceInfo {
	/// <summary>
	/// An <see cref="IDeviceIDProvider"/> implementation that uses the client's storage to ensure a device has constant id.
	/// </summary>
	public class StorageBasedDeviceIDProvider : IDeviceIDProvider, IEventReceiver {
		/// <summary>The key used to store the unique device ID in the user's sandbox.</summary>
		public const string kDeviceID = "sw_device_id";
		private IBroadcastingPersistentStorage m_storage;
		private string m_savedDeviceID;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.DeviceInfo.StorageBasedDeviceIDProvider"/> class.
		/// </summary>
		/// <param name="_storage">An <see cref="IBroadcastingPersistentStorage"/> implementation that serves as a storage backend.</param>
		public StorageBasedDeviceIDProvider(IBroadcastingPersistentStorage _storage) {
			m_storage = _storage;
			// Registered before the first read so that changes made to the key by other writers
			// also update the cached id.
			m_storage.AddListener(this);
			// Null when nothing is stored yet; DeviceId then creates and saves an id on first
			// access.
			m_savedDeviceID = m_storage.Get<string>(kDeviceID);
		}

		/// <summary>
		/// Gets the device identifier.
		/// </summary>
		/// <value>The device's id.</value>
		public string DeviceId {
			get {
				if (m_savedDeviceID == null) {
					// Created lazily and written back to storage, so the same id comes back after
					// restarts while the storage keeps it.
					m_savedDeviceID = System.Guid.NewGuid().ToString();
					// If this Set broadcasts a change, OnStorageChange reloads the value just
					// written, so the cache stays the same.
					m_storage.Set(kDeviceID, m_savedDeviceID);
				}
				return m_savedDeviceID;
			}
		}

		private void OnStorageChange(StorageEntryChange _event) {
			if (_event.Key == kDeviceID) {
				// Re-reads the stored value rather than trusting the event, so a removed key
				// clears the cache and the next DeviceId creates a new id.
				m_savedDeviceID = m_storage.Get<string>(kDeviceID);
			}
		}

		/// <summary>
		/// Notify the receiver of the specified _event.
		/// </summary>
		/// <param name="_event">Event for which the callback is being called.</param>
		public void notify(Event _event) {
			if (_event.type == "StorageEntryChange") {
				// Matched by type name; an event named "StorageEntryChange" that is not a
				// StorageEntryChange becomes null here and throws on _event.Key.
				OnStorageChange(_event as StorageEntryChange);
			}				
		}
	}
}
