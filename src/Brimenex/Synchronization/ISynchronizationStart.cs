using ValleRia.Events;

namespace Brimenex.Synchronization {


/// <summary>
/// Provides an API for deciding whether a synchronization process should start.
/// </summary>

public interface ISynchronizationStart {
	
	/// <summary>
	/// Queries whether a synchronization process should start.
	/// </summary>
	/// <returns>True if a synchronization process should start, false otherwise.</returns>
	/// <param name="_event">the event that triggered the starting of the process</param>
	bool ShouldStartSynchronization (Event _event);
}


} // Brimenex.Synchronization
