using System;
using System.Linq;
using System.Security.Cryptography;

using ValleRia.Core;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;

namespace ZENLALIA.Migration.IOS
{
	public class StoredDataReader
	{
		// Link to legacy sources that encrypt values
		// KeychainManager.m
		// NSUserDefaults+MPSecureDefaults.m
		// RESTRICTED KEYS: offline_fd_obj, installed_addons @ SpinSync.m
		// Uses DLA, which works on utf8 encoded per byte.
		// AES
		private const string KEY = "<LEGACY_AES_KEY>";
		private const int kBlockSizeAES128 = 128;
		private const int kKeySizeAES256 = 256;

		#region Keys
		public const string kFirstDateToken = "offline_fd_obj";
		public const string kInstalledAddons = "installed_addons";

		/// <summary>
		/// Link to find values that contain SprocketTokens. Found this way:
		/// - Finds a string with Set</string>. This usually corresponds to a Set key/value SW command.
		/// - Detect the key used. The key is: "sw_res_portfolio_values_default" or "sw_res_portfolio_keys_default". There are other instances of those strings.
		/// - We are only interested for the code that handles default values, because the collections created are invariably the same ones reported to metrics (under the context: "managed_offline")
		/// </summary>
		public const string kPortfolioKeys = "sw_res_portfolio_keys_default";
		public const string kPortfolioValues = "sw_res_portfolio_values_default";

		public const string kSessionID = "sessionID";
		public const string kSignificantSessionID = "significant_sessionID";

		public const string kFirstLaunchDate = "first_launch";
		public const string kLastLaunchDate = "last_launch";
		public const string kFirstVersion = "first_version";
		public const string kLastVersion = "last_version";

		public const string kSoundVolume = "sound_volume";
		public const string kMusicVolume = "music_volume";
		public const string kWordGamesLang = "word_games_lang";

		public const string kLuminusUserToken = "lum_user_token";

		public const string kSecureDictionaryValue = "MPSecureUserDefaultsValue";
		#endregion

		IPersistentStorage m_storage;
		IAddonDataProvider m_addonDataProvider;
		
		AddonUnserializer m_unserializer;

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.Migration.IOS.StoredDataReader"/> class.
		/// </summary>
		/// <param name="_storage">
		/// A persistent storage @note This storage doesn't have to be encrypted, because in iOS
		/// all values readable are coming from unencrypted NSDuserDefaults
		/// @note Encrypted user properties are only when writing.
		/// </param>
		/// <param name="_addonDataProvider">
		/// A mechanism to read our hardcoded list of installed addons.
		/// </param>
		public StoredDataReader(IPersistentStorage _storage, IAddonDataProvider _addonDataProvider)
		{
			m_storage = _storage;
			m_addonDataProvider = _addonDataProvider;
			m_unserializer = new AddonUnserializer();
		}

		/// <summary>
		/// Any exception leaves Success false but still returns the partly filled data.
		/// </summary>
		public StoredData ReadAll()
		{
			var data = new StoredData();
			
			try
			{
				ReadBasicData(data);
				ReadInstalledAddons(data);
				ReadSprocketTokens(data);
				data.Success = true;
			}
			catch (Exception ex)
			{
				SW.Logger.Error("StoredData Exception: " + ex);
				data.Success = false;
			}

			return data;
		}

		private void ReadBasicData(StoredData _data)
		{
			// Missing keys fall back to defaults, e.g. version 1.0.0 and the UNIX epoch as launch
			// dates.
			_data.FirstVersion = Read(kFirstVersion, "1.0.0");
			_data.LastVersion = Read(kLastVersion, "1.0.0");

			_data.FirstLaunchDate = Read(kFirstLaunchDate, DateUtils.getUNIXEpoch());
			_data.LastLaunchDate = Read(kLastLaunchDate, DateUtils.getUNIXEpoch());

			_data.MusicVolume = Read(kMusicVolume, 0.7f);
			_data.SoundVolume = Read(kSoundVolume, 0.9f);

			_data.WordGamesLanguage = Read(kWordGamesLang, "en");

			_data.SessionID = Read<int>(kSessionID, 0);
			_data.SignificantSessionID = Read<int>(kSignificantSessionID, 0);

			// Fetch the user token from the old login method.
			_data.LuminusUserToken = Read<string>(GetSecureDictionaryKey(kLuminusUserToken), string.Empty);
		}

		private void ReadInstalledAddons(StoredData _data)
		{
			var serializedAddonData = m_addonDataProvider.GetSerializedAddonData();
			var addons = m_unserializer.UnserializeInstalledAddons(serializedAddonData);
			_data.InstalledAddons = addons;
			
		}

		private void ReadSprocketTokens(StoredData data)
		{
			// Missing keys read as empty strings, which makes the token count zero.
			var keys = Read(GetSecureDictionaryKey(kPortfolioKeys), string.Empty);
			var values = Read(GetSecureDictionaryKey(kPortfolioValues), string.Empty);

			var rc = m_unserializer.UnserializeResources(keys, values);
			// Tokens are the summed spent and earned counts of "tokens", e.g. 0 plus 1400 gives
			// 1400.
			data.SprocketTokens = rc.GetCount(AddonUnserializer.kSprocketTokenID);
		}

		private T Read<T>(string _key, T _default)
		{
			return m_storage.Get<T>(_key, _default);
		}
		
		/// <summary>
		/// Secure values live under the key plus ".MPSecureUserDefaultsValue", e.g.
		/// "lum_user_token.MPSecureUserDefaultsValue".
		/// </summary>
		public static string GetSecureDictionaryKey(string _key)
		{
			return _key + "." + kSecureDictionaryValue;
		}
	}
}
