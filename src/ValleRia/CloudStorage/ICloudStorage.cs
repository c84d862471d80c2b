using ValleRia.Events;

namespace ValleRia.CloudStorage {

/// <summary>
/// Provides the functionality for storing data in a cloud storage.
/// </summary>

public interface ICloudStorage : IEventDispatcher {

	/// <summary>
	/// The Get overload with a default returns that value when the key is absent.
	/// </summary>
	T		Get<T> (string _key);
	T		Get<T> (string _key, T _default);

	bool	Exists (string _key);

	/// <summary>
	/// Values can be set as string, int, float, uint or long.
	/// </summary>
	void	Set (string _key, string _val);
	void	Set (string _key, int _val);
	void	Set (string _key, float _val);
	void	Set (string _key, uint _val);
	void	Set (string _key, long _val);

	void	Remove (string _key);
	void	Clear ();

	/// <summary>
	/// Exposes the token of the cloud storage.
	/// </summary>
	string CloudToken { get; }
}

} // ValleRia.CloudStorage
