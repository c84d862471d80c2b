using Brimenex.Events;

namespace Brimenex.Synchronization {
	
/// <summary>
/// Defines the contract for synchronization error handling.
/// </summary>
/// 
public interface ISynchronizationErrorHandler {
	
	/// <summary>
	/// Returns true if the error was handled and the synchronization should continue with the next command in the queue, false if the
	/// synchronization process should stop.
	/// </summary>
	/// <param name="_error">the error to handle</param>
	/// <returns>true if the synchronization should continue, false otherwise</returns>
	bool HandleError (ServerError _error);
}

} // namespace Brimenex.Synchronization
