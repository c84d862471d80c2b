using System.Collections.Generic;

namespace ValleRia.Collections {

/// <summary>
/// A read-only key-value collection interface.
/// </summary>
/// <typeparam name="TKey">the key</typeparam>
/// <typeparam name="TItem">the value</typeparam>
public interface IReadOnlyCollectionByID<TKey, TItem>   {
	
	/// <summary>
	/// The generic overload returns the item as a subtype of TItem.
	/// </summary>
	TItem GetItem (TKey _id);
	
	TClass GetItem<TClass> (TKey _id) where TClass : TItem;

	IList<TItem> AllItems { get; }

	IList<TKey> AllKeys { get; }
	
	/// <summary>
	/// Queries whether the collection holds no items.
	/// </summary>
	bool IsEmpty ();
}

}	// namespace ValleRia.Collections
