using ValleRia.Events;
namespace ValleRia.Network.Connectivity.Events
{
	/// <summary>
	///   A <see cref="Event"/> that tells the detector has been successfully
	///   unregistered and announced to all listeners. This event is always
	///   the last event that will be send through the autoconnection for this
	///   detector as it is not present as a listener anymore after that event is passed.
	/// </summary>
	public class DetectorUnregistered : Event
	{
		/// <summary>
		/// Event ID/type for easy comparison
		/// </summary>
		public const string EVENT_ID = "DetectorUnregistered";

		/// <summary>
		/// This and m_id are set once in the constructor and are only read afterwards.
		/// </summary>
		private IBroadcastingDetector m_detector;
		private string m_id;

		/// <summary>
		/// Initializes a new instance of the <see cref="DetectorUnregistered"/> class.
		/// </summary>
		/// <param name="_id">Unique ID of the connectivity detector.</param>
		/// <param name="_detector">The connectivity detector which has been unregistered.</param>
		public DetectorUnregistered(string _id, IBroadcastingDetector _detector) : base(EVENT_ID)
		{
			m_id = _id;
			m_detector = _detector;
		}

		/// <summary>
		/// Gets the connectivity detector unregistered.
		/// </summary>
		/// <value>The connectivity detector unregistered.</value>
		public IBroadcastingDetector Detector
		{
			get
			{
				return m_detector;
			}
		}

		/// <summary>
		/// Gets the identifier with which the detector was registered before being unregistered.
		/// </summary>
		/// <value>The identifier.</value>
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
			return string.Format("[DetectorUnregistered: RegisteredID={0}]", RegisteredID);
		}
	}
}
