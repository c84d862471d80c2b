namespace ValleRia.Network.Connectivity.Events
{
	/// <summary>
	/// A detector that keeps the last status it applied.
	/// </summary>
	public interface ICachingDetector : IConnectivityDetector
	{
	}
}
