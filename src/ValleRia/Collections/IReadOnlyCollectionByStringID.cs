namespace ValleRia.Collections {

/// <summary>
/// A read-only collection whose items are found by string id.
/// </summary>
public interface IReadOnlyCollectionByStringID<TItem> : IReadOnlyCollectionByID<string, TItem> {
}

}	// namespace ValleRia.Collections
