/*
 * Dictionary-backed collection of items by key that ignores null items. Lookups return the type's
 * default value for a missing key instead of throwing, and the list properties return copies.
 */
using System.Collections.Generic;
using System.Linq;


namespace  ValleRia.Collections
{
	public class CollectionByID<TKey, TItem> : ICollectionByID<TKey, TItem>
	{
		private IDictionary<TKey, TItem> m_items;


		public CollectionByID()
		{
			m_items = new Dictionary<TKey, TItem>();
		}


		public void Add(TKey _key, TItem _item)
		{
			if (_item == null)
			{
				return;
			}

			m_items[_key] = _item;
		}


		/// <summary>
		/// Removes only the first key found holding an equal item, in the dictionary's enumeration
		/// order; other keys holding the same item stay.
		/// </summary>
		public bool Remove(TItem _item)
		{
			if (_item == null)
			{
				return false;
			}

			foreach (TKey key in m_items.Keys)
			{
				if (EqualityComparer<TItem>.Default.Equals(m_items[key], _item))
				{
					m_items.Remove(key);
					return true;
				}
			}
			return false;
		}


		public bool Remove(TKey _itemID)
		{
			return m_items.Remove(_itemID);
		}


		public void Clear()
		{
			m_items.Clear();
		}


		public TItem GetItem(TKey _id)
		{
			TItem item;
			if ( !m_items.TryGetValue(_id, out item) )
			{
				return default(TItem);
			}
			return item;
		}


		public TClass GetItem<TClass>(TKey _id) where TClass : TItem
		{
			// Casts the stored item; a missing key gives default(TItem) before the cast.
			return (TClass) GetItem(_id);
		}


		public IList<TItem> AllItems
		{
			get
			{
				return m_items.Values.ToList() ;
			}
		}


		public IList<TKey> AllKeys
		{
			get
			{
				return m_items.Keys.ToList() ;
			}
		}


		public bool IsEmpty()
		{
			return m_items.Count == 0;
		}
	}
}
