namespace Brimenex.Core.Config
{
	/// <summary>
	/// Use this recipe to set parameters <code>_gameId</code>, <code>_platformId</code>, and
	/// <code>_writablePath</code> used by default in builders/parsers of game commands and 
	/// persistent storage.
	/// </summary>
	public class PlatformGamePathRecipe : AbstractConfigRecipe
	{
		public PlatformGamePathRecipe (string _platformId, string _gameId, string _writablePath)
		{
			// Plain strings are stored; other recipes read "writable_path" back with an "as
			// string" cast.
			m_container["platform_id"] = _platformId;
			m_container["game_id"] = _gameId;
			m_container["writable_path"] = _writablePath;
		}
	}
}
