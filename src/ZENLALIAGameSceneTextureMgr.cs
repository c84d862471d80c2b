using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the sprite of each cell of a tile grid: "[type name]_[join mask]" (the mask says which
/// of the four neighbours join it, see TerrainTileSet.GetJoinMask), plus "_v[n]" for a texture
/// variation. Types without a name (empty cells) get a hidden sprite.
/// </summary>
public class ZENLALIAGameSceneTextureMgr
{
	private Func<UISprite> m_getSprite;
	private Dictionary<int, string> m_typeNames = new Dictionary<int, string>();

	public TerrainTileSet tileSet;

	public ZENLALIAGameSceneTextureMgr(Func<UISprite> _getSprite, Action<UISprite> _releaseSprite)
	{
		m_getSprite = _getSprite;
	}

	public void AddTileTypeName(string _name, int _tileType)
	{
		m_typeNames[_tileType] = _name;
	}

	public UISprite GetSpriteForTileIn(int _row, int _col)
	{
		return GetSpriteForTileIn(_row, _col, null);
	}

	/// <summary>
	/// Sets the sprite for the cell on _sprite, or on a new one when _sprite is null.
	/// </summary>
	public UISprite GetSpriteForTileIn(int _row, int _col, UISprite _sprite)
	{
		if (_sprite == null)
		{
			_sprite = m_getSprite();
		}
		TerrainTile tile = tileSet.GetTileAtRow(_row, _col);
		string name;
		if (tile != null && m_typeNames.TryGetValue(tile.tileType, out name))
		{
			name += "_" + tileSet.GetJoinMask(_row, _col);
			if (tile.variation > 0)
			{
				name += "_v" + tile.variation;
			}
			_sprite.spriteName = name;
			_sprite.enabled = true;
		}
		else
		{
			_sprite.spriteName = string.Empty;
			_sprite.enabled = false;
		}
		return _sprite;
	}
}
