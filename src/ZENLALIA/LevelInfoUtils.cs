/*
 * Builds level resource IDs such as Level_7 and parses the number back out of them.
 */
using System;

namespace ZENLALIA
{
	public static class LevelInfoUtils
	{
		public static string GetLevelID( int _level )
		{
			return string.Format( "Level_{0}", _level );
		}
		
		public static int GetLevelFromResourceName( string _resourceID )
		{
			// Removing the placeholder leaves the prefix Level_. Level_12 yields 12, while Level_x
			// or a name without the prefix yields -1.
			string cleanFormat = "Level_{0}".Replace( "{0}", string.Empty );
			if( _resourceID.StartsWith( cleanFormat ) )
			{
				string levelStr = _resourceID.Substring( cleanFormat.Length );
				try
				{
					return Int32.Parse( levelStr );
				}
				catch( System.Exception )
				{
					return -1;
				}
			}
			
			return -1;
		}
	}
}
