using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One picture item of the catalogue (ItemManager): its id (also its word-games dictionary key),
/// its tags and categories, the similar-shape group it belongs to and its picture.
/// </summary>
public class Item
{
	/// <summary>
	/// The tags of one item.
	/// </summary>
	public class TagSet
	{
		private List<AbstractItemTag> m_tags = new List<AbstractItemTag>();

		public void Add(AbstractItemTag _tag)
		{
			if (!m_tags.Contains(_tag))
			{
				m_tags.Add(_tag);
			}
		}

		public bool HasTag(AbstractItemTag _tag)
		{
			return _tag != null && m_tags.Contains(_tag);
		}
	}

	public const string IMAGES_PATH = "Items/";

	public readonly string itemId;
	public readonly string shapeId;
	public readonly float ratioWtH;
	public readonly TagSet tagset = new TagSet();

	private Texture2D m_sprite;

	public Item(string _itemId, string _shapeId, float _ratioWtH)
	{
		itemId = _itemId;
		shapeId = _shapeId;
		ratioWtH = _ratioWtH;
	}

	public string GetImgPath()
	{
		return IMAGES_PATH + itemId;
	}

	public Texture2D GetSprite()
	{
		if (m_sprite == null)
		{
			m_sprite = AppCommon.LoadTextureFromText(GetImgPath());
		}
		return m_sprite;
	}

	/// <summary>
	/// True when both items are in the same similar-shape group (an item always is with itself).
	/// </summary>
	public bool HasSimilarShapeWith(Item _other)
	{
		if (_other == null)
		{
			return false;
		}
		if (_other == this)
		{
			return true;
		}
		return !string.IsNullOrEmpty(shapeId) && shapeId == _other.shapeId;
	}

	public override string ToString()
	{
		return itemId;
	}
}
