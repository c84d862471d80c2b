namespace ValleRia.Localization {


/// <summary>
/// Constant values for plural rules.
/// </summary>
public static class PluralConsts {

	/// <summary>
	/// Cardinality. 1 - an apple, 2 - 2 apples, etc.
	/// </summary>
	public const string PLURAL_TYPE_CARDINAL = "cardinal";

	/// <summary>
	/// Ordinality. I.e. place in order.
	/// </summary>
	public const string PLURAL_TYPE_ORDINAL = "ordinal";
}
}
