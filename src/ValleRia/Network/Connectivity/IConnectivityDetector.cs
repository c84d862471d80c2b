using System;

namespace ValleRia.Network.Connectivity {

/// <summary>
/// Describes an API for checking a device for offline access to services
/// on a network.
/// </summary>

public interface IConnectivityDetector {
    
    /// <summary>
    /// Checks whether the device is currently online (i.e. connected to a
    /// network, not necessarily to the Internet) and able to provide
    /// access to a passed URL.
    /// </summary>
    /// <returns>True if the device is online, false otherwise.</returns>
    bool IsConnectionActive (); // returns whether the device has an active internet connection
    
    
    /// <summary>
    /// Checks whether the device is currently online (i.e. connected to a
    /// network, not necessarily to the Internet) and able to provide
    /// access to a passed URL.
    /// </summary>
    /// <returns>True if the device is online, false otherwise.</returns>
    ConnectionStatus CurrentStatus { get; }

    /// <summary>
    /// Requests an immediate network status detection.
    /// </summary>
    void DetectNow();
    
    /// <summary>
    /// Stops an active detector. Has no effect if the detector is not running.
    /// </summary>
    void StopDetection ();
    
    /// <summary>
    /// Returns the time of the last connection detection (not whether device is online or not)
    /// </summary>
    TimeSpan LastDetectionTime { get; }

	/// <summary>
	/// Are requests that were not directly managed by the logic of this class 
	/// might be utilized for notifying the object that it is time to update the status of connection.
	/// </summary>
	void HandleExternalDetectionFailure();
}


} // ValleRia.Network.Connectivity.
