namespace ValleRia.Games.Gamification {

/// <summary>
/// Is an interface for instantiating objects that implement <see cref="IGameService" />
/// interface.
/// </summary>

public interface IGameServiceManagerFactory {
	
	/// <summary>
	/// Creates a new instance of a service client.
	/// </summary>
	/// <returns>A service client instance.</returns>

	IGameService CreateServiceClient ();
}

}	// ValleRia.Games.Gamification
