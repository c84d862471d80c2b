/*
 * Base for terrain texture managers: it maps tile type numbers to names, while texture lookup and
 * resource setup are virtual hooks that return null or do nothing here.
 */
using UnityEngine;
using System.Collections.Generic;


public class TerrainTextureMgr {
	public TerrainTileSet		tileSet = null;
	protected Dictionary<int, string>	tileResources = null;
	protected Size2D			exportTileSize;
	
	protected Dictionary<int, string> tileTypeNames;
	
	public TerrainTextureMgr() {
		tileTypeNames = new Dictionary<int, string>(5);
	}
	
	public void AddTileTypeName(string name, int type) {
		// Dictionary.Add throws on a repeated type.
		tileTypeNames.Add(type, name);
	}
	
	public string TypeNameForType(int type) {
		string result;
		tileTypeNames.TryGetValue(type, out result);
		return result;
	}
	
	public virtual Texture2D GetTextureForTileIn(int row, int col, Texture2D sprite) {
		return null;
	}
	
	public virtual void SetupResources() {
	}
}
