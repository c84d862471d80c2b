/*
 * Test addon source that also carries an in-memory storage filled with sample legacy values,
 * exposed through MockStorage. A StoredDataReader can read both together. Its addon string yields
 * GamePack2 and SelectChallenge.
 */
using System;
using ValleRia.PersistentStorage;

namespace ZENLALIA.Migration.IOS
{
	public class MockAddonDataProvider : IAddonDataProvider
	{
		IPersistentStorage m_storage;

		public MockAddonDataProvider()
		{
			m_storage = new MockPersistentStorage();
			m_storage.Set("sessionID", 130);
			m_storage.Set("significant_sessionID", 135);
			// Places the first launch 50 days before construction time.
			m_storage.Set("first_launch", DateTime.Now - TimeSpan.FromDays(50));
			m_storage.Set("first_version", "1.0.0");
			m_storage.Set("sound_volume", 0.9f);
			m_storage.Set("music_volume", 0.9f);
			m_storage.Set("word_games_lang", "el");
			// Secure values use the key with ".MPSecureUserDefaultsValue" appended.
			m_storage.Set(StoredDataReader.GetSecureDictionaryKey("lum_user_token"),
				"who-cares");
			m_storage.Set(StoredDataReader.GetSecureDictionaryKey("sw_res_portfolio_keys_default"),
				"sw_addons_earned|sw_addons_spent|player_earned|player_spent");
			// Splitting on '|' gives sw_addons_spent index 1 and player_earned index 2, so the
			// values "tokens:0" and "tokens:1400" are summed, giving 1400 tokens.
			m_storage.Set(StoredDataReader.GetSecureDictionaryKey("sw_res_portfolio_values_default"),
				"|tokens:0|tokens:1400|");
		}

		public string GetSerializedAddonData()
		{
			return "GamePack2:1.0,SelectChallenge:1.0";
		}

		public IPersistentStorage MockStorage
		{
			get { return m_storage; }
		}
	}
}
