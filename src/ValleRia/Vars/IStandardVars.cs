namespace ValleRia.Vars
{
	/// <summary>
	/// Mutable vars that also read typed primitives and collections.
	/// </summary>
	public interface IStandardVars : IMutableVars, IPrimitiveVars, ICollectionVars
	{
	}
}
