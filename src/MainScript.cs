/*
 * Reads the legacy stored data once at startup and logs the result. It builds a storage from
 * UnityStorageFactory and the addon source from AddonDataProviderFactory, passes both to
 * StoredDataReader, and logs the Success flag and a one-line dump of every field.
 */
using System.Linq;

using ZENLALIA;
using ZENLALIA.Migration.IOS;
using ZENLALIA.Migration;
using UnityEngine;

using ValleRia.PersistentStorage;
using ValleRia.StlAbstraction;

public class MainScript : MonoBehaviour {
	public MainScript()
	{
	}

	void Start () {
		var storage = new UnityStorageFactory().GetStorage();
		var provider = new AddonDataProviderFactory().DataProvider;

		Debug.Log("Storage: " + storage);
		Debug.Log("DataProvider: " + provider);

		var reader = new StoredDataReader(storage, provider);
		// ReadAll catches any exception itself and returns the partly filled object with Success
		// false, so the logging below still runs.
		var data = reader.ReadAll();

		Debug.Log("Data Retrieval success: " + data.Success);
		Debug.Log("Data: " + DumpData(data));
	}


	/// <summary>
	/// Concatenates all fields into one line and masks the user token as "&lt;empty&gt;" or
	/// "&lt;redacted&gt;", so the token itself never reaches the log.
	/// </summary>
	private string DumpData(StoredData _data)
	{
		return "[StoredData " +
			"session=" + _data.SessionID + 
			", signifSession=" + _data.SignificantSessionID +
			", firstLaunch=" + _data.FirstLaunchDate +
			", lastLaunch=" + _data.LastLaunchDate +
			", firstVersion=" + _data.FirstVersion +
			", lastVersion=" + _data.LastVersion +
			", sndVol=" + _data.SoundVolume +
			", musVol=" + _data.MusicVolume +
			", wordGameLang=" + _data.WordGamesLanguage +
			", luminusToken=" + (string.IsNullOrEmpty(_data.LuminusUserToken) ? "<empty>" : "<redacted>") +
			", addons=" + string.Join(",", _data.InstalledAddons.ToArray()) +
			", sprocketTokens=" + _data.SprocketTokens + 
			"]";
	}

}
