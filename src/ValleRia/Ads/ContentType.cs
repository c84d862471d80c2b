namespace ValleRia.Ads {

/// <summary>
/// Specifies types of ad content.
/// </summary>
public enum ContentType {
	/// <summary>
	/// The two kinds of content an ad slot can hold.
	/// </summary>
	Ad, Survey
}

} //ValleRia.Ads
