using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The picture-item catalogue, read from the text resource Common/dat/items. One item a line:
/// id|categories (comma separated)|similar-shape group (may be empty)|width to height ratio.
/// Lines starting with '#' are comments.
/// </summary>
public class ItemManager
{
	public const string ITEMS_PATH = "Common/dat/items";

	private static ItemManager _instance;

	private List<Item> m_items = new List<Item>();
	private Dictionary<string, Item> m_itemsByID = new Dictionary<string, Item>();
	private Dictionary<string, AbstractItemTag> m_tags = new Dictionary<string, AbstractItemTag>();
	private List<AbstractItemTag> m_categories = new List<AbstractItemTag>();
	// Similar-shape group id -> ids of the items in it, in catalogue order.
	private Dictionary<string, List<string>> m_shapes = new Dictionary<string, List<string>>();
	private List<string> m_shapeIDs = new List<string>();

	private ItemManager()
	{
		ReloadItems();
	}

	public static ItemManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ItemManager();
			}
			return _instance;
		}
	}

	public void ReloadItems()
	{
		TextAsset asset = Resources.Load(ITEMS_PATH) as TextAsset;
		Parse(asset != null ? asset.text : string.Empty);
	}

	public IEnumerator ReloadItemsAsync(Action _onDone)
	{
		ResourceRequest request = Resources.LoadAsync(ITEMS_PATH, typeof(TextAsset));
		yield return request;
		TextAsset asset = request.asset as TextAsset;
		Parse(asset != null ? asset.text : string.Empty);
		if (_onDone != null)
		{
			_onDone();
		}
	}

	private void Parse(string _text)
	{
		m_items.Clear();
		m_itemsByID.Clear();
		m_tags.Clear();
		m_categories.Clear();
		m_shapes.Clear();
		m_shapeIDs.Clear();

		foreach (string rawLine in _text.Split('\n'))
		{
			string line = rawLine.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}

			string[] parts = line.Split('|');
			string id = parts[0].Trim();
			if (id.Length == 0 || m_itemsByID.ContainsKey(id))
			{
				continue;
			}
			string shape = parts.Length > 2 ? parts[2].Trim() : string.Empty;
			float ratio = 1f;
			if (parts.Length > 3)
			{
				float.TryParse(parts[3].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ratio);
			}

			Item item = new Item(id, shape, ratio);
			if (parts.Length > 1)
			{
				foreach (string category in parts[1].Split(','))
				{
					string name = category.Trim();
					if (name.Length > 0)
					{
						item.tagset.Add(GetOrAddCategory(name));
					}
				}
			}

			if (shape.Length > 0)
			{
				List<string> members;
				if (!m_shapes.TryGetValue(shape, out members))
				{
					members = new List<string>();
					m_shapes[shape] = members;
					m_shapeIDs.Add(shape);
				}
				members.Add(id);
			}

			m_items.Add(item);
			m_itemsByID[id] = item;
		}
	}

	private AbstractItemTag GetOrAddCategory(string _name)
	{
		AbstractItemTag tag;
		if (!m_tags.TryGetValue(_name, out tag))
		{
			tag = new ItemCategoryTag(_name);
			m_tags[_name] = tag;
			m_categories.Add(tag);
		}
		return tag;
	}

	public List<string> GetAllItemIDs()
	{
		List<string> ids = new List<string>();
		foreach (Item item in m_items)
		{
			ids.Add(item.itemId);
		}
		return ids;
	}

	public Item GetItemByID(string _itemId)
	{
		Item item;
		m_itemsByID.TryGetValue(_itemId, out item);
		return item;
	}

	/// <summary>
	/// The item at a catalogue index (its seed).
	/// </summary>
	public Item GetItemBySeed(int _seed)
	{
		return m_items[_seed];
	}

	/// <summary>
	/// The catalogue index of an item, or -1.
	/// </summary>
	public int GetItemSeedById(string _itemId)
	{
		return m_items.FindIndex(i => i.itemId == _itemId);
	}

	public AbstractItemTag GetRandomItemTag()
	{
		return m_categories[UnityEngine.Random.Range(0, m_categories.Count)];
	}

	/// <summary>
	/// The items carrying a tag; with _sameShapeOnce, only the first item of each similar-shape group.
	/// </summary>
	public Item[] GetAllItemsWithTag(AbstractItemTag _tag, bool _sameShapeOnce)
	{
		List<Item> result = new List<Item>();
		foreach (Item item in m_items)
		{
			if (!item.tagset.HasTag(_tag))
			{
				continue;
			}
			if (_sameShapeOnce && result.Exists(r => r.HasSimilarShapeWith(item)))
			{
				continue;
			}
			result.Add(item);
		}
		return result.ToArray();
	}

	/// <summary>
	/// A random item that is none of the excluded ones; with _excludeSimilarShapes, also of none of
	/// their similar-shape groups.
	/// </summary>
	public Item GetRandomItemExcluding(IList<Item> _excluded, bool _excludeSimilarShapes)
	{
		List<Item> candidates = new List<Item>();
		foreach (Item item in m_items)
		{
			bool excluded = false;
			foreach (Item other in _excluded)
			{
				if (other == item || (_excludeSimilarShapes && item.HasSimilarShapeWith(other)))
				{
					excluded = true;
					break;
				}
			}
			if (!excluded)
			{
				candidates.Add(item);
			}
		}
		if (candidates.Count == 0)
		{
			candidates = m_items;
		}
		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}

	public Item GetRandomItemExcluding(Item _excluded, bool _excludeSimilarShapes)
	{
		return GetRandomItemExcluding(new List<Item> { _excluded }, _excludeSimilarShapes);
	}

	/// <summary>
	/// _count random items, no two of the same similar-shape group (fewer if the catalogue runs out).
	/// </summary>
	public Item[] GetRandomItemsWithUniqueShape(int _count)
	{
		List<Item> pool = new List<Item>(m_items);
		List<Item> result = new List<Item>();
		while (result.Count < _count && pool.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, pool.Count);
			Item item = pool[index];
			pool.RemoveAt(index);
			if (!result.Exists(r => r.HasSimilarShapeWith(item)))
			{
				result.Add(item);
			}
		}
		return result.ToArray();
	}

	public List<string> GetAllSimilarShapeIDs()
	{
		return new List<string>(m_shapeIDs);
	}

	/// <summary>
	/// The ids of the items in the same similar-shape group as _itemId (a group id is accepted too).
	/// </summary>
	public List<string> GetSimilarShapes(string _itemId)
	{
		string shape = GetShapeCategory(_itemId);
		List<string> members;
		if (shape == null && m_shapes.ContainsKey(_itemId))
		{
			shape = _itemId;
		}
		if (shape != null && m_shapes.TryGetValue(shape, out members))
		{
			return new List<string>(members);
		}
		return new List<string>();
	}

	/// <summary>
	/// The similar-shape group of an item, or null.
	/// </summary>
	public string GetShapeCategory(string _itemId)
	{
		Item item = GetItemByID(_itemId);
		if (item == null || string.IsNullOrEmpty(item.shapeId))
		{
			return null;
		}
		return item.shapeId;
	}

	public bool IsShapeInCategory(string _itemId, string _shapeCategory)
	{
		List<string> members;
		return m_shapes.TryGetValue(_shapeCategory, out members) && members.Contains(_itemId);
	}
}
