/*
 * Builds the board's sprites from scratch on each Rebuild: it destroys the old sprites, picks the
 * padding and tile size that make the grid fill m_area.x, and adds one tile and one item sprite
 * per cell. The tile and item lists share the cell index col * dimension + row. ReduceTileAt,
 * RestoreTileAt and HighlightTileAt reach them through IndexOf, so they act on the last Rebuild's
 * layout. soloBoard must be set before Rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENLALIA.Utils
{
	/// <summary>
	/// Draws the Solo board: a floor tile and an item sprite for each cell of the board's current
	/// dimension, laid out in a square area, and the reduced and highlighted look of touched cells.
	/// </summary>
	public class SoloBoardView
	{
		private const string TILE_SPRITE = "tile";
		private const string TILE_HIGHLIGHT_SPRITE = "tile-highlight";
		private const float REDUCED_SCALE = 0.9f;

		private UIAtlas m_tilesAtlas;
		private UIAtlas m_itemsAtlas;
		private GameObject m_floorContainer;
		private GameObject m_spriteContainer;
		private Point2 m_area;
		private float[] m_paddings;

		private List<UISprite> m_tiles = new List<UISprite>();
		private List<UISprite> m_items = new List<UISprite>();
		private int m_highlighted = -1;

		public SoloBoard soloBoard;
		public Vector2[] gridPositions = new Vector2[0];
		public float tileDimensionInPixels;
		public float tilePadding;

		public SoloBoardView(GameScene _scene, UIAtlas _tilesAtlas, UIAtlas _itemsAtlas, GameObject _floorContainer, GameObject _spriteContainer, Point2 _area, int _maxGridSize, float[] _paddings)
		{
			m_tilesAtlas = _tilesAtlas;
			m_itemsAtlas = _itemsAtlas;
			m_floorContainer = _floorContainer;
			m_spriteContainer = _spriteContainer;
			m_area = _area;
			m_paddings = _paddings;
		}

		/// <summary>
		/// Lays the board out again for its current dimension and shows its items.
		/// </summary>
		public void Rebuild()
		{
			Clear();
			int dimension = soloBoard.currentDimension;
			// Padding comes from m_paddings[dimension - 1], clamped to the array, so boards larger
			// than the array covers reuse its last value; with no paddings there is none.
			tilePadding = (m_paddings != null && m_paddings.Length > 0) ? m_paddings[Mathf.Clamp(dimension - 1, 0, m_paddings.Length - 1)] : 0f;
			// Tiles and the gaps between them fill m_area.x: with 300, padding 10 and dimension 3,
			// tiles are 280 / 3 ≈ 93.3, the pitch is 103.3 and the first cell sits at -103.3.
			tileDimensionInPixels = (m_area.x - tilePadding * (dimension - 1)) / dimension;
			float pitch = tileDimensionInPixels + tilePadding;
			float start = -pitch * (dimension - 1) / 2f;

			// Indexed [col * dimension + row], as SoloScene reads it.
			gridPositions = new Vector2[dimension * dimension];
			for (int col = 0; col < dimension; ++col)
			{
				for (int row = 0; row < dimension; ++row)
				{
					// The row sets the x position and the column sets y, with column 0 at the top.
					Vector2 position = new Vector2(start + row * pitch, -(start + col * pitch));
					gridPositions[col * dimension + row] = position;

					UISprite tile = AddSprite(m_floorContainer, m_tilesAtlas, TILE_SPRITE);
					tile.transform.localPosition = position;
					tile.width = tile.height = Mathf.RoundToInt(tileDimensionInPixels);
					m_tiles.Add(tile);

					int item = soloBoard.GetItemAt(row, col);
					// A negative item gets no sprite name and a disabled sprite, but it still
					// takes its slot so the two lists stay aligned.
					UISprite itemSprite = AddSprite(m_spriteContainer, m_itemsAtlas, item >= 0 ? item.ToString() : string.Empty);
					itemSprite.transform.localPosition = position;
					itemSprite.width = itemSprite.height = Mathf.RoundToInt(tileDimensionInPixels);
					itemSprite.enabled = item >= 0;
					m_items.Add(itemSprite);
				}
			}
		}

		public void ReduceTileAt(int _row, int _col)
		{
			SetScale(_row, _col, REDUCED_SCALE);
		}

		public void RestoreTileAt(int _row, int _col)
		{
			SetScale(_row, _col, 1f);
		}

		public void HighlightTileAt(int _row, int _col)
		{
			// Only one tile is highlighted at a time; the previous highlight is cleared even when
			// the new cell is off the board.
			RemoveTileHighlight();
			int index = IndexOf(_row, _col);
			if (index < 0)
			{
				return;
			}
			m_tiles[index].spriteName = TILE_HIGHLIGHT_SPRITE;
			m_highlighted = index;
		}

		public void RemoveTileHighlight()
		{
			if (m_highlighted >= 0 && m_highlighted < m_tiles.Count)
			{
				m_tiles[m_highlighted].spriteName = TILE_SPRITE;
			}
			m_highlighted = -1;
		}

		private void SetScale(int _row, int _col, float _scale)
		{
			int index = IndexOf(_row, _col);
			if (index < 0)
			{
				return;
			}
			m_tiles[index].transform.localScale = new Vector3(_scale, _scale, 1f);
			m_items[index].transform.localScale = new Vector3(_scale, _scale, 1f);
		}

		private UISprite AddSprite(GameObject _parent, UIAtlas _atlas, string _spriteName)
		{
			UISprite sprite = new GameObject(_spriteName).AddComponent<UISprite>();
			sprite.transform.parent = _parent.transform;
			sprite.atlas = _atlas;
			sprite.spriteName = _spriteName;
			return sprite;
		}

		private int IndexOf(int _row, int _col)
		{
			// With no board the dimension is 0, so every cell is off the board and the callers do
			// nothing.
			int dimension = soloBoard != null ? soloBoard.currentDimension : 0;
			if (_row < 0 || _col < 0 || _row >= dimension || _col >= dimension)
			{
				return -1;
			}
			return _col * dimension + _row;
		}

		private void Clear()
		{
			foreach (UISprite sprite in m_tiles)
			{
				Object.Destroy(sprite.gameObject);
			}
			foreach (UISprite sprite in m_items)
			{
				Object.Destroy(sprite.gameObject);
			}
			m_tiles.Clear();
			m_items.Clear();
			m_highlighted = -1;
		}
	}
}
