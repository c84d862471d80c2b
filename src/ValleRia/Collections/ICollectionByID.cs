namespace ValleRia.Collections {
/// <summary>
/// A key-value collection interface.
/// </summary>
/// <typeparam name="TKey">the key</typeparam>
/// <typeparam name="TItem">the value</typeparam>
public interface ICollectionByID<TKey, TItem> : IReadOnlyCollectionByID<TKey, TItem> {
	
	/// <summary>
	/// Adds an item under the given key.
	/// </summary>
	void Add (TKey _key, TItem _item);
	
	/// <summary>
	/// Tries to remove an item by its identifier.
	/// </summary>
	/// <param name="_itemID"></param>
	/// <returns></returns>
	bool Remove (TItem _item);
	/// <summary>
	/// Removes by key, while the overload above removes by item.
	/// </summary>
	bool Remove (TKey _itemID);

	#region Required methods
	/// <summary>
	/// Removes all items.
	/// </summary>
	void Clear ();
	#endregion
	
}

}	// namespace ValleRia.Collections
