namespace ValleRia.Ads {


/// <summary>
/// Describes a factory for creating ad networks. It is abstraction layer between the ad network facades and the
/// specific ad network plugins. Each app must provide a custom implementation of this interface it order to create ad
/// network facades based on the project requirements.
/// </summary>

public interface IAdMgrFactory {

	/// <summary>
	/// Creates a new instance of the ad networks manager with the specified ID.
	/// </summary>
	/// <param name="_networkID">Ad network identifier.</param>
	/// <returns>Instance of the manager.</returns>
	AbstractAdNetworkMgr CrateManager (string _networkID);
}

} // ValleRia.Ads
