using ValleRia.Events;
using ValleRia.Network.Connectivity;
using ValleRia.Network.Connectivity.Events;

namespace ZENLALIA.Events.EventTypes
{
	/// <summary>
	/// Where the app's connectivity detectors are announced: the generic one (any internet) and
	/// the backend one (the game server). Each registration dispatches DetectorRegistered.
	/// </summary>
	public class DetectorLocator : EventDispatcher
	{
		public const string GenericDetectorID = "generic";
		public const string BackendDetectorID = "backend";

		private static DetectorLocator s_instance;

		public static DetectorLocator Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new DetectorLocator();
				}
				return s_instance;
			}
		}

		public void AddGenericDetector(IBroadcastingDetector _detector)
		{
			DispatchEvent(new DetectorRegistered(GenericDetectorID, _detector));
		}

		public void AddBackendDetector(IBroadcastingDetector _detector)
		{
			DispatchEvent(new DetectorRegistered(BackendDetectorID, _detector));
		}
	}
}
