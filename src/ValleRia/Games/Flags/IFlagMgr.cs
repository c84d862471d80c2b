namespace ValleRia.Games.Flags {
/// <summary>
/// Defines an interface of a flag manager. Flags can be used in the
/// game logic to signify player-induced events or other stuff.
/// </summary>
public interface IFlagMgr {

	/// <summary>
	/// Gets the value of a flag.
	/// </summary>
	/// <param name="_flagID"> The id of the flag.</param>
	/// <returns> The value of the flag. </returns>
	bool GetFlag(string _flagID);

	/// <summary>
	/// Sets the value of a flag.
	/// </summary>
	/// <param name="_flagID">The id of the flag.</param>
	/// <param name="_val">The new value of the flag.</param>
	void SetFlagValue(string _flagID, bool _val);

	/// <summary>
	/// Sets a flag to true.
	/// </summary>
	/// <param name="_flagID">The id of the flag.</param>
	void SetFlagTrue(string _flagID);
}

} // namespace ValleRia.Games.Flags
