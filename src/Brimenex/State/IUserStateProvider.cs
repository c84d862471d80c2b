namespace Brimenex.State {


/// <summary>
/// Abstracts access to the <see cref="UserState" /> instance maintained by the state manager.
/// </summary>
public interface IUserStateProvider {

	/// <summary>
	/// Returns the user state kept by the state manager.
	/// </summary>
	UserState GetUserState ();
}

} // Brimenex.State
