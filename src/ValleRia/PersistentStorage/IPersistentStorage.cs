using System;
namespace ValleRia.PersistentStorage {
/// <summary>
/// Provides the needed functionality for storing data in persistent, non-volatile storage. 
/// 
/// The persistence level is based the underlynig {@see IPersistentStorage} implementation.
/// </summary>

public interface IPersistentStorage : IReadOnlyPersistentStorage {

	#region Setters
	/// <summary>
	/// One typed setter per supported value type.
	/// </summary>
	void	Set (string _key, string _val);
	void	Set (string _key, int _val);
	void	Set (string _key, float _val);
	void	Set (string _key, uint _val);
	void	Set (string _key, long _val);
	/// <summary>
	/// A byte array is stored as a base64-encoded string.
	/// </summary>
	void	Set (string _key, byte[] _val); // byte array/base64 encoded string
	/// <summary>
	/// Dates are stored in ISO 8601 format.
	/// </summary>
	void	Set (string _key, System.DateTime _val); 	// dates should be stored in ISO 8601 format, see https://www.w3.org/TR/NOTE-datetime
	#endregion
	#region Remover
	/// <summary>
	/// Clear removes all entries, while Remove takes out a single key.
	/// </summary>
	void 	Remove (string _key);
	#endregion

	#region Required methods
	void 	Clear ();
	#endregion
}
}	// ValleRia.PersistentStorage
