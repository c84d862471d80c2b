namespace Brimenex.Synchronization {

using Brimenex.Commands;

/// <summary>
/// A storage for commands.
/// </summary>
public interface ICommandStorage {

	/// <summary>
	/// Gets the count of the commands currently in the queue.
	/// </summary>
	/// <value>The count.</value>
	int Count { get; }

	/// <summary>
	/// Enqueues a command.
	/// </summary>
	/// <param name="_cmd">Command</param>
	void Enqueue (BasicCommand _cmd);

	/// <summary>
	/// Dequeues a command from the queue.
	/// </summary>
	/// <returns>The dequeued command </returns>
	BasicCommand Dequeue ();

	/// <summary>
	/// Peek the command that would be dequeued next.
	/// </summary>
	/// <returns>The peeked command for which the default implementation does not remove the command from the queue.</returns>
	BasicCommand Peek ();

	/// <summary>
	/// Some storages may need to trigger file system sync. Also
	/// this is the only way to reload them if they were updated from outside.
	/// 
	/// The command create/load process will call this once on creation.
	/// </summary>
	void Reload ();	
}


} // namespace Brimenex.Synchronization
