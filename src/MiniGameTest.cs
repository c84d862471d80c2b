/*
 * Draws a debug menu for trying out minigames: one column cycles a forced texture resolution and
 * shows a button for each game scene that can be loaded, and two narrower columns switch the UI
 * and word languages from the same list. forceGraphics is static, so the chosen resolution
 * outlives any one instance.
 */
using UnityEngine;

public class MiniGameTest : GraphicLayer {

	private static int forceGraphics = 0;

	void SetForceGraphics() {
		ResolutionHelper.SetForceGraphicsTo((ResolutionHelper.textureResolution)forceGraphics);
	}

	
	void Awake() {


		// Outside debug builds the component removes itself; Unity destroys it at the end of the
		// frame, so the loop below still runs.
		if(!Developer.isDebugBuild) Destroy(this);

		for(int i = 0; i < Developer.instance.allGames.Length; i++) {

			string l = Developer.instance.allGames[i];
			Debug.Log(Application.CanStreamedLevelBeLoaded(l));

		}
		
	}
	
	void OnGUI() {
		
		GUI2.ScaleGUI(2);
		
		float w = ResolutionHelper.currentScreenWidth / 2f;
		float h = ResolutionHelper.currentScreenHeight / 2f;
		
		GUILayout.BeginArea(new Rect(10, 10, (w * 2f / 3f) - 10, h));
		
		
		
		if(GUILayout.Button(new GUIContent("Force graphics: " + ResolutionHelper.GetTextureResolutionFolder((ResolutionHelper.textureResolution)forceGraphics) + " selected"))) {
			
			// Cycles 0, 1, 2, 0 and applies each choice at once.
			forceGraphics++;
			if(forceGraphics > 2) forceGraphics = 0;
			SetForceGraphics();
			
		}

		GUILayout.Label(" ");
		GUILayout.Label("Select the minigame you want to test!");

		for(int i = 0; i < Developer.instance.allGames.Length; i++) {
			
			string l = Developer.instance.allGames[i];
			
			// The && means a button is drawn only for scenes that can be loaded.
			if(Application.CanStreamedLevelBeLoaded(l) && GUILayout.Button(new GUIContent(MinigameInfo.GetName(l)))) {
				
				Load(l);

			}
			
		}
		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect( ( w * 2f / 3f), 10, (w / 3f - 20) / 2, h));
		
		GUILayout.Label ("UI lang:");
		
		string [] langs = Vars.i.GetStringArray("all_languages_string");
		for(int i = 0; i < langs.Length; i++) {
			
			if(GUILayout.Button(langs[i])) {
				TextManager.SetCurrentLang(langs[i]);
			}
		}
		
		GUILayout.EndArea();
		
		
		GUILayout.BeginArea(new Rect( ( w * 2f / 3f) + (w / 3f - 20) / 2, 10, (w / 3f - 20) / 2, h));
		
		GUILayout.Label ("Words lang:");
		
		string [] wordsLangs = Vars.i.GetStringArray("all_languages_string");
		for(int i = 0; i < wordsLangs.Length; i++) {
			
			if(GUILayout.Button(wordsLangs[i])) {
				TextManager.SetCurrentWordsLang(wordsLangs[i]);
			}
		}
		
		GUILayout.EndArea();

		GUI2.ResetGUI();
	}
	
	void Load (string level) {

		ShowLoadingGears();
	}
}
