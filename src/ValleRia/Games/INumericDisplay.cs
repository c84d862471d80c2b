namespace ValleRia.Games {

/// <summary>
/// Describes a numeric display with a prospy that sets/gets its value.
/// </summary>

public interface INumericDisplay {

	/// <summary>
	/// Gets or sets the value.
	/// </summary>
	/// <value>The value.</value>
	double Value { get; set; }
}

}	// namespace ValleRia.Games
