/*
 * Keeps a developer copy of the user's tokens and a few unlockable resources in PlayerPrefs while
 * the active flag is set. Awake restores the copy into the user state manager, and OnDisable
 * writes the current values back. ClearData deletes every key and turns the flag off.
 */
using UnityEngine;
using Brimenex.Core;

public class DevModeSave : MonoBehaviour
{
	public static bool active
	{
		// The flag is stored as an int, so any nonzero value counts as on.
		get { return PlayerPrefs.GetInt("dev_saveActive", 0) != 0; }
		set { PlayerPrefs.SetInt("dev_saveActive", value?1:0); }
	}
	
	public static void ClearData()
	{
		PlayerPrefs.DeleteKey("dev_tokens");
		PlayerPrefs.DeleteKey("dev_SingleGameMode");
		PlayerPrefs.DeleteKey("dev_CustomWorkout");
		PlayerPrefs.DeleteKey("dev_ItemPack100");
		PlayerPrefs.DeleteKey("dev_ItemPack200");
		PlayerPrefs.DeleteKey("dev_ItemPack300");
		PlayerPrefs.DeleteKey("dev_saveActive");
		// Setting active here writes the flag key again with 0 right after it was deleted.
		active = false;
	}
	
	void Awake()
	{
		Debug.Log("Loading DevModeSave");
		Load();
	}
	
	void OnDisable()
	{
		Save();
	}
	
	void Save()
	{
		if (active)
		{
			// Tokens are saved as a count, and the other resources as 1 or 0 for owned or not.
			PlayerPrefs.SetInt("dev_tokens", Luminus.Instance.UserStateMgr.GetResourceCount("tokens"));
			PlayerPrefs.SetInt("dev_SingleGameMode", Luminus.Instance.UserStateMgr.HasResource("SingleGameMode")?1:0);
			PlayerPrefs.SetInt("dev_CustomWorkout", Luminus.Instance.UserStateMgr.HasResource("CustomWorkout")?1:0);
			PlayerPrefs.SetInt("dev_ItemPack100", Luminus.Instance.UserStateMgr.HasResource("ItemPack100")?1:0);
			PlayerPrefs.SetInt("dev_ItemPack200", Luminus.Instance.UserStateMgr.HasResource("ItemPack200")?1:0);
			PlayerPrefs.SetInt("dev_ItemPack300", Luminus.Instance.UserStateMgr.HasResource("ItemPack300")?1:0);
		}
	}
	
	void Load()
	{
		if (active)
		{
			// With no saved count, 800 tokens are granted.
			Luminus.Instance.UserStateMgr.SetResourceCount("tokens", PlayerPrefs.GetInt("dev_tokens", 800));
			// Missing keys read as 0, so such a resource is not granted; Load only grants
			// resources and never removes one the user already has.
			if (PlayerPrefs.GetInt("dev_SingleGameMode") > 0)
				Luminus.Instance.UserStateMgr.SetResourceCount("SingleGameMode", 1);
			
			if (PlayerPrefs.GetInt("dev_CustomWorkout") > 0)
				Luminus.Instance.UserStateMgr.SetResourceCount("CustomWorkout", 1);
			
			if (PlayerPrefs.GetInt("dev_ItemPack100") > 0)
				Luminus.Instance.UserStateMgr.SetResourceCount("ItemPack100", 1);
			
			if (PlayerPrefs.GetInt("dev_ItemPack200") > 0)
				Luminus.Instance.UserStateMgr.SetResourceCount("ItemPack200", 1);
			
			if (PlayerPrefs.GetInt("dev_ItemPack300") > 0)
				Luminus.Instance.UserStateMgr.SetResourceCount("ItemPack300", 1);
		}
	}
}
