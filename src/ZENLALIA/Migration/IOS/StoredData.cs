/*
 * Holds legacy values filled by StoredDataReader.ReadAll. Success is false when reading threw, in
 * which case fields not yet read keep their defaults.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Migration.IOS
{
	public class StoredData
	{
		public bool Success;
		public int SessionID;
		public int SignificantSessionID;

		public DateTime FirstLaunchDate;
		public DateTime LastLaunchDate;
		public string FirstVersion;
		public string LastVersion;

		public float SoundVolume;
		public float MusicVolume;
		public string WordGamesLanguage;

		/// <summary>
		/// Starts as an empty list, so joins over it do not meet null before the addons are read.
		/// </summary>
		public IList<string> InstalledAddons = new List<string>();
		public int SprocketTokens;

		public string LuminusUserToken;
	}
}
