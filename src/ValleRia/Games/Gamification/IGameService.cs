using ValleRia.Events;

namespace ValleRia.Games.Gamification {
using Collections;
/// <summary>
/// An interface to be used when creating the game service clients for
/// each platform.
/// </summary>
public interface IGameService : IMgr, IEventDispatcher {

	/// <summary>
	/// Initializes the game service manager with the specified configuration.
	/// </summary>
	/// <param name="_config"> configuration of the service </param>
	void Initialize (GameServiceConfig _config);

	/// <summary>
	/// Attempts to authenticate a player to the service.
	/// </summary>
	void AuthenticatePlayer();

	/// <summary>
	/// Signs the user out from the service.
	/// </summary>
	void SignOut ();
	
	/// <summary>
	/// Shows the user dashboard.
	/// </summary>
	void ShowDashboard ();

	/// <summary>
	/// Shuts down the service.
	/// </summary>
	void ShutDown ();

	/// <summary>
	/// Queries whether the user is signed in to the service.
	/// </summary>
	/// <returns> true if signed in, false otherwise </returns>
	bool IsAuthenticated ();
}


} // ValleRia.Games.Gamification
