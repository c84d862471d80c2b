namespace ValleRia.Analytics.Content {
/// <summary>
/// A simple factory that allows for abstraction of the factory method for <see cref="IFlurry" />.
/// </summary>

public interface IFlurryFactory {
	
	/// <summary>
	/// Gets the Flurry Analytics provider.
	/// </summary>
	IFlurry FlurryAnalytics { get; }

}

} // ValleRia.Analytics.Content
