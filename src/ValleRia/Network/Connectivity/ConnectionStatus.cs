namespace ValleRia.Network.Connectivity {
	
	/// <summary>
	/// Specifies the current status of the device connection.
	/// </summary>
	public enum ConnectionStatus {
		/// <summary>
		/// NeverDetected holds until the first detection has run.
		/// </summary>
		NeverDetected,
		CurrentlyDetecting,
		Online,
		Offline
	}

}	// ValleRia.Network.Connectivity
