using ValleRia.Events;
namespace ValleRia.Network.Connectivity.Events
{
	/// <summary>
	///   A <see cref="Event"/> that tells the registry has been successfully
	///   registered and announced to all listeners. At this point, most systems
	///   should already receive events because the global registry will not be
	///   present until the very first connection result.
	/// </summary>
	public class DetectorRegistered : Event
	{
		/// <summary>
		/// Event ID/type for easy comparison
		/// </summary>
		public const string EVENT_ID = "DetectorRegistered";

		/// <summary>
		/// This and m_id are set once in the constructor and are only read afterwards.
		/// </summary>
		private IBroadcastingDetector m_detector;
		private string m_id;

		/// <summary>
		/// Initializes a new instance of the <see cref="DetectorRegistered"/> class.
		/// </summary>
		/// <param name="_id">A unique ID of the connectivity detector.</param>
		/// <param name="_detector">The connectivity detector which has been registered.</param>
		public DetectorRegistered(string _id, IBroadcastingDetector _detector) : base(EVENT_ID)
		{
			m_id = _id;
			m_detector = _detector;
		}

		/// <summary>
		/// Gets the connectivity detector instance that was registered.
		/// </summary>
		/// <value>The connectivity detector instance.</value>
		public IBroadcastingDetector Detector
		{
			get
			{
				return m_detector;
			}
		}

		/// <summary>
		/// Gets the identifier of the detector with which it was registered.
		/// </summary>
		/// <value>The unique identifier for the registered connectivity detector.</value>
		public string RegisteredID
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format("[DetectorRegistered: RegisteredID={0}]", RegisteredID);
		}
	}
}
