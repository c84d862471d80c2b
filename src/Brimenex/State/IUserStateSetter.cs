namespace Brimenex.State {


/// <summary>
/// Provides access to the users state.
/// </summary>

public interface IUserStateSetter {
	void SetUserState (UserState _state);
	/// <summary>
	/// Differs from SetUserState in that keys missing from the partial state stay unchanged.
	/// </summary>
	void SetPartialUserState (UserState _partialState);		// sets only the key values in the new state that are provided, the rest of the state will remain unchanged, dictionaries are appended
}

} // Brimenex.State
