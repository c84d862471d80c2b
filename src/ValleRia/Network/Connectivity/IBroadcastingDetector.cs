using ValleRia.Events;

namespace ValleRia.Network.Connectivity {

/// <summary>
/// A connectivity detector that sends its results (ConnectivityResult) to its listeners, and can
/// itself listen to the detectors and schedulers it is built on.
/// </summary>
public interface IBroadcastingDetector : IConnectivityDetector, IEventDispatcher, IEventReceiver {
}

} // ValleRia.Network.Connectivity
