namespace ValleRia.Collections {


/// <summary>
/// A simple interface enforcing a method for obtaining central identifier of a manager.
/// </summary>
public interface IMgr {
	/// <summary>
	/// Returns the central identifier of the manager.
	/// </summary>
	string GetManagerID ();
}

} // ValleRia.Collections
