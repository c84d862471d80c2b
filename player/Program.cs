// The start: does the engine's part and no more. It starts the game server's stand-in, builds the
// first scene, runs frames in real time, builds each scene that the program loads from the table
// below, and taps the objects named on standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using ValleRia.Unity.Scenes;

public static class Program
{
	// Scene name -> root behaviours; the root objects' names come from the program's own map.
	private static readonly object[][] Scenes =
	{
		new object[] { "StartScene0", typeof(AppStart), typeof(HardKeyInput), typeof(PreloadingScene), typeof(SoundManager) },
		new object[] { "MainMenu", typeof(MainMenuScene) },
		new object[] { "FreePlayMenuScene", typeof(FreePlayMenuScene) },
		new object[] { "SettingsScene", typeof(InfoScene), typeof(SettingsScene) },
		new object[] { "StoreScene", typeof(StoreScene) },
		new object[] { "DevPanel", typeof(DevPanelScene) },
		new object[] { "PerksPanel", typeof(PerkPanelScene) },
		new object[] { "FreePlayResultsScene", typeof(FreePlayResult) },
		new object[] { "ChallengeResultsScene", typeof(ChallengeGameResultScene) },
		new object[] { "Anagram", typeof(AnagramScene) },
		new object[] { "ChaseTheNumbers", typeof(ChaseTheNumbersScene) },
		new object[] { "Directions", typeof(DirectionsScene) },
		new object[] { "LabelIt", typeof(LabelItScene) },
		new object[] { "LogicTiles", typeof(LogicTilesScene) },
		new object[] { "MatchingEnds", typeof(MatchingEndsScene) },
		new object[] { "MissingTiles", typeof(MissingTilesScene) },
		new object[] { "ScrambledWords", typeof(ScrambledWordsScene) },
		new object[] { "ScrollingSilhouettes", typeof(ScrollingSilhouettesScene) },
		new object[] { "Sculpt", typeof(SculptScene) },
		new object[] { "SizeMatters", typeof(SizeMattersScene) },
		new object[] { "Solo", typeof(SoloScene) },
		new object[] { "SpeedMatch", typeof(SpeedMatchScene) },
		new object[] { "TopView", typeof(TopViewScene) },
		new object[] { "WhatHasChanged", typeof(WhatHasChangedScene) },
		new object[] { "WheelOfColors", typeof(WheelOfColorsScene) },
		new object[] { "WordLength", typeof(WordLengthScene) },
	};

	public static int Main(string[] args)
	{
		// The engine's version is one that the bundle tracks: its history, ending with its own.
		UnityEngine.Application.SetBundleVersions(Array.ConvertAll(new TrackedBundleVersion().history.ToArray(), _info => ((Brimenex.Core.TrackedBundleVersionInfo)_info).version));
		bool offline = Array.IndexOf(args, "--offline") >= 0;
		GameServer.LocalGameServer server = null;
		if (!offline && Environment.GetEnvironmentVariable("ZENLALIA_SERVER_URL") == null)
		{
			server = StartServerForTheProgram();
		}
		else if (offline)
		{
			// Nothing listens there: the backend finds the server unreachable.
			Environment.SetEnvironmentVariable("ZENLALIA_SERVER_URL", "http://127.0.0.1:9/");
		}

		RegisterScenes();

		// Each line of standard input names an object to tap; "back" presses the back key, "quit" ends.
		ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
		bool inputEnded = false;
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				commands.Enqueue(line.Trim());
			}
			inputEnded = true;
		});
		reader.IsBackground = true;
		reader.Start();

		bool mainMenuReady = false;
		object shownScene = null;
		EngineLoop.LoadFirstScene("StartScene0");
		float readyAt = 0;
		while (!EngineLoop.QuitRequested)
		{
			EngineLoop.Step();
			Thread.Sleep((int)(EngineLoop.FrameStep * 1000));
			object scene = AppStartDone() ? ZENLALIA.Scenes.Scenes.Instance.CurrentScene : null;
			if (scene != shownScene && scene != null)
			{
				// The scene manager sets its current scene once that scene's Ready has run.
				shownScene = scene;
				// A pushed scene keeps the level's name: the table names the scene by its root behaviour.
				object[] row = Array.Find(Scenes, _row => Array.IndexOf(_row, scene.GetType(), 1) > 0);
				string level = row != null ? (string)row[0] : ZENLALIA.Scenes.Scenes.Instance.CurrentLevelName;
				Console.WriteLine("player: scene ready: " + level);
				if (level == "MainMenu" && !mainMenuReady)
				{
					mainMenuReady = true;
					readyAt = Time.time;
				}
			}
			string command;
			if (s_tapping)
			{
				// A tap's touch is down for a frame, as a finger's is, and lifts on the next.
				s_tapping = false;
				Release();
			}
			else if (mainMenuReady && Time.time >= readyAt && commands.TryDequeue(out command))
			{
				// "wait N" holds the next line back for N seconds of the game's time.
				float seconds;
				if (command.StartsWith("wait ") && float.TryParse(command.Substring(5), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					readyAt = Time.time + seconds;
				}
				else
				{
					RunCommand(command);
					readyAt = Time.time;
				}
			}
			// Without more input, the run ends a few seconds after the last line.
			if (mainMenuReady && inputEnded && commands.IsEmpty && Time.time - readyAt > 3)
			{
				break;
			}
		}
		if (server != null)
		{
			server.Dispose();
		}
		// As the engine does on quitting, the process ends with the backend's worker threads.
		Environment.Exit(mainMenuReady ? 0 : 1);
		return 0;
	}

	/// <summary>
	/// The server stand-in (StartServer) with its accounts beside the device's data, and the program pointed at it, its
	/// connectivity checks too.
	/// </summary>
	public static GameServer.LocalGameServer StartServerForTheProgram()
	{
		GameServer.LocalGameServer server = StartServer();
		// The server's accounts stay beside the device's data, so a second launch on that data finds its player there.
		server.KeepAccountsIn(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "game_server.json"));
		Environment.SetEnvironmentVariable("ZENLALIA_SERVER_URL", server.Url);
		if (Environment.GetEnvironmentVariable("ZENLALIA_CONNECTIVITY_HOST") == null)
		{
			Environment.SetEnvironmentVariable("ZENLALIA_CONNECTIVITY_HOST", server.Url);
		}
		Console.WriteLine("player: game server stand-in on " + server.Url);
		return server;
	}

	/// <summary>
	/// The game server's stand-in, serving the game's built-in resource catalogue and runtime
	/// environment, with the store's latest version (the bundle's own), starting each new account with the
	/// game's new-user state, and applying the game's rules.
	/// </summary>
	public static GameServer.LocalGameServer StartServer()
	{
		GameServer.LocalGameServer server = new GameServer.LocalGameServer();
		ZENLALIA.ZENLALIADefaultsCacheStore defaults = new ZENLALIA.ZENLALIADefaultsCacheStore();
		server.Resources = (JArray)JObject.Parse(defaults["get_resource_list"].SerializedObject)["resources"];
		JObject stateAndEnvironment = JObject.Parse(defaults["get_game_state"].SerializedObject);
		server.RuntimeEnvironment = (JObject)stateAndEnvironment["runtime_environment"];
		server.NewAccountState = (JObject)stateAndEnvironment["game_state"]["state"];
		server.RuntimeEnvironment["latest_version_android"] = new TrackedBundleVersion().current.version;
		GameServer.ServerRules.AddGameRules(server);
		return server;
	}

	// What every scene's root carries before its own behaviours: the NGUI root and its camera.
	private static readonly Type[] UIRootBehaviours = { typeof(UIRoot), typeof(Camera), typeof(UICamera) };

	/// <summary>
	/// Gives the engine the table of the scenes that it builds.
	/// </summary>
	public static void RegisterScenes()
	{
		SceneObjectNameProvider roots = new SceneObjectNameProvider();
		foreach (object[] scene in Scenes)
		{
			Type[] behaviours = new Type[UIRootBehaviours.Length + scene.Length - 1];
			UIRootBehaviours.CopyTo(behaviours, 0);
			Array.Copy(scene, 1, behaviours, UIRootBehaviours.Length, scene.Length - 1);
			EngineLoop.RegisterScene((string)scene[0], roots.LevelToGameObject((string)scene[0]), behaviours);
		}
	}

	private static bool AppStartDone()
	{
		AppStart start = UnityEngine.Object.FindObjectOfType<AppStart>();
		return start != null && start.CurrentState == AppStart.State.Complete;
	}

	// The object that a press holds, and whether it has been dragged since.
	private static GameObject s_pressed;
	private static bool s_dragging;
	// A tap whose touch lifts on the next frame.
	private static bool s_tapping;

	private static void RunCommand(string _command)
	{
		if (_command.Length == 0)
		{
			return;
		}
		if (_command == "quit")
		{
			UnityEngine.Application.Quit();
			return;
		}
		if (_command == "back")
		{
			EngineLoop.PressKey(KeyCode.Escape);
			return;
		}
		if (_command.StartsWith("show "))
		{
			// What the screen shows in text: each active label under the object, with its path below it (and its colour, if not white).
			GameObject shown = Target(_command.Substring(5), _command);
			if (shown != null)
			{
				foreach (UILabel label in shown.GetComponentsInChildren<UILabel>())
				{
					string path = label.name;
					for (Transform t = label.transform.parent; t != null && t != shown.transform; t = t.parent)
					{
						path = t.name + "/" + path;
					}
					if (label.text.Length > 0)
					{
						Console.WriteLine("player: show " + path + ": " + label.text + (label.color.Equals(Color.white) ? "" : " " + label.color));
					}
				}
			}
			return;
		}
		if (_command.StartsWith("gui "))
		{
			// A press of the immediate-mode GUI's button that shows this text, in the next frame's OnGUI.
			string text = _command.Substring(4).Trim();
			Console.WriteLine("player: " + _command);
			EngineLoop.PressGUIButton(text, _shown => {
				if (!_shown)
				{
					Console.WriteLine("player: no button shows " + text + " (" + _command + ")");
				}
			});
			return;
		}
		if (_command == "release")
		{
			Release();
			return;
		}
		if (_command.StartsWith("press "))
		{
			s_pressed = Target(_command.Substring(6), _command);
			s_dragging = false;
			if (s_pressed != null)
			{
				TouchAt(s_pressed, s_pressed);
				s_pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		if (_command.StartsWith("drag "))
		{
			GameObject over = Target(_command.Substring(5), _command);
			if (over == null || s_pressed == null)
			{
				return;
			}
			if (!s_dragging)
			{
				s_dragging = true;
				s_pressed.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
			}
			Vector3 delta = over.transform.position - (Vector3)UICamera.lastWorldPosition;
			TouchAt(over, over);
			s_pressed.SendMessage("OnDrag", new Vector2(delta.x, delta.y), SendMessageOptions.DontRequireReceiver);
			over.SendMessage("OnDragOver", s_pressed, SendMessageOptions.DontRequireReceiver);
			return;
		}
		// A tap: "path" (the i-th of copies that share a name with "path[i]"), or "path at other" for a tap on path at
		// the position of the object other.
		int at = _command.IndexOf(" at ", StringComparison.Ordinal);
		GameObject target = Target(at < 0 ? _command : _command.Substring(0, at), _command);
		GameObject place = at < 0 ? target : Target(_command.Substring(at + 4), _command);
		if (target == null || place == null)
		{
			return;
		}
		Console.WriteLine("player: tap " + _command);
		s_pressed = target;
		s_dragging = false;
		TouchAt(target, place);
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		s_tapping = true;
	}

	// The active object at a path, the i-th of those at "path[i]"; none is logged.
	private static GameObject Target(string _path, string _command)
	{
		_path = _path.Trim();
		int index = 0;
		int bracket = _path.LastIndexOf('[');
		if (bracket > 0 && _path.EndsWith("]") && int.TryParse(_path.Substring(bracket + 1, _path.Length - bracket - 2), out index))
		{
			_path = _path.Substring(0, bracket);
		}
		System.Collections.Generic.List<GameObject> found = EngineLoop.FindAll(_path);
		if (index >= found.Count)
		{
			Console.WriteLine("player: no active object named " + _path + (index > 0 ? " [" + index + "]" : "") + " (" + _command + ")");
			return null;
		}
		return found[index];
	}

	// The touch is down over target, at the position of place; UICamera counts it and keeps what it hit.
	private static void TouchAt(GameObject _target, GameObject _place)
	{
		UICamera.touchCount = 1;
		UICamera.lastTouchObjects.Add(new System.Collections.Generic.List<GameObject> { _target });
		UICamera.currentTouch.current = _target;
		UICamera.hoveredObject = _target;
		UICamera.lastWorldPosition = _place.transform.position;
		UICamera.lastTouchPosition = new Vector2(_place.transform.position.x, _place.transform.position.y);
	}

	// Lifts the press: a drag ends on the object under the touch, and a press that was not dragged is a click.
	private static void Release()
	{
		GameObject pressed = s_pressed;
		s_pressed = null;
		if (pressed == null)
		{
			return;
		}
		if (s_dragging)
		{
			pressed.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			if (UICamera.hoveredObject != null)
			{
				UICamera.hoveredObject.SendMessage("OnDrop", pressed, SendMessageOptions.DontRequireReceiver);
			}
		}
		pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (!s_dragging)
		{
			pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		s_dragging = false;
		UICamera.touchCount = 0;
	}
}
