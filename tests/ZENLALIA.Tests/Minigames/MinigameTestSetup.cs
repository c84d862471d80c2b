using System;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Events;
using Brimenex.ConnectionMode;
using ZENLALIA;
using ZENLALIA.Model.Events;
using ZENLALIA.Tests.Game;

namespace ZENLALIA.Tests.Minigames
{
	/// <summary>
	/// Brings the program up as its start does (framework, content, the backend offline, the
	/// services), so that minigames can be created as PlaySession creates them.
	/// </summary>
	public static class MinigameTestSetup
	{
		private static bool s_started;

		public static void Start()
		{
			if (s_started)
			{
				return;
			}
			GameTestSetup.StartLuminus("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline);
			TextManager.SetCurrentLang("en");
			TextManager.SetCurrentWordsLang("en");
			GameTestSetup.StartServices();
			s_started = true;
		}

		/// <summary>
		/// The minigame as PlaySession makes it: skill-based difficulty for the player's rank, the
		/// session's core vars and the default insane policy.
		/// </summary>
		public static MiniGame CreateGame(string _name)
		{
			Start();
			DifficultyConfigFactory factory = new DifficultyConfigFactory(_name, ValleRia.Application.ServicesByType.GetService<ISkillRankDifficultyPercentProvider>());
			SkillRank rank = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().GetMinigameSkillRank(_name);
			IDifficultyConfig config = factory.CreateConfig(PlayDifficultyType.SkillBased, rank);
			InsaneActivationPolicyType insanePolicy = ValleRia.Application.ServicesByType.GetService<IDefaultInsanePolicyProvider>().InsaneActivationPolicy;
			return MinigameFactory.CreateGame(_name, config, PlaySessionMode.QuickGame, factory.CoreVarProvider, insanePolicy);
		}

		private static bool s_sceneStarted;

		/// <summary>
		/// What the first scene brings up for every later one: GraphicLayer's shared prefabs and the sound manager.
		/// </summary>
		private static void StartScenes()
		{
			if (s_sceneStarted)
			{
				return;
			}
			Program.RegisterScenes();
			GameObject preloading = new GameObject("Preloading");
			UnityEngine.Object.DontDestroyOnLoad(preloading);
			preloading.AddComponent<UIRoot>();
			preloading.AddComponent<Camera>();
			preloading.AddComponent<UICamera>();
			GraphicLayer layer = preloading.AddComponent<GraphicLayer>();
			preloading.AddComponent<SoundManager>();
			SoundManager.instance.Initialize();
			bool loaded = false;
			layer.StartCoroutine(layer.InitializeAsync(() => loaded = true));
			EngineLoop.RunUntil(() => loaded, 5);
			s_sceneStarted = true;
		}

		/// <summary>
		/// The game's scene, built as the engine builds it from player/'s table and the program's layout (the game's
		/// frame and the parts that its scene looks up), joined to the game by its mediator as PlaySession joins
		/// them, with a quick game's session registered as the one played; the game is started and its countdown run.
		/// </summary>
		public static GameMediator StartInScene(MiniGame _game)
		{
			StartScenes();
			EngineLoop.LoadFirstScene(_game.GameID);
			// The scene starts, as in the program, before its game does.
			EngineLoop.Step();
			ServicesSetup.SetupPlaySession(PlaySessionFactory.CreateSingleGameSession(_game.GameID, PlayDifficultyType.SkillBased, new ZENLALIA.Flow.DefaultResultsButtonActionFactory(_game.GameID)));
			GameMediator mediator = GameMediatorFactory.Create(_game, UnityEngine.Object.FindObjectOfType<GameScene>());
			mediator.InitializeGame();
			mediator.StartGame();
			EngineLoop.Run(5);
			return mediator;
		}

		/// <summary>
		/// A tap, as player/ gives it, on the _index-th child of _panel.
		/// </summary>
		public static void Tap(GameObject _panel, int _index)
		{
			Tap(_panel.transform.GetChild(_index).gameObject);
		}

		public static void Tap(GameObject target)
		{
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		public static T Scene<T>() where T : GameScene
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>
		/// Runs frames until the game shows a level other than _level, then while its scene brings the level in.
		/// </summary>
		public static void RunToNextLevel(GameListener _listener, LevelParams _level)
		{
			EngineLoop.RunUntil(() => _listener.Level != _level, 10);
			EngineLoop.Run(2);
		}

		public static void EndScene(GameMediator _mediator)
		{
			_mediator.Destroy();
			ValleRia.Application.ServicesByType.RemoveService(typeof(IPlaySessionInfoProvider));
		}
	}

	/// <summary>
	/// Listens to a minigame as its mediator does: keeps the current level's parameters and the
	/// result, and answers the requests a scene would answer.
	/// </summary>
	public class GameListener : IEventReceiver
	{
		public LevelParams Level;
		public GameResultInfo Result;
		public List<Event> Events = new List<Event>();
		public Action<Event> OnEvent;

		public GameListener(MiniGame _game)
		{
			_game.AddListener(this);
		}

		public T LevelAs<T>() where T : LevelParams
		{
			return (T)Level;
		}

		public void notify(Event _event)
		{
			Events.Add(_event);
			if (_event is UpdateLevel)
			{
				Level = ((UpdateLevel)_event).Params;
			}
			else if (_event is MinigameComplete)
			{
				Result = ((MinigameComplete)_event).Results;
			}
			if (OnEvent != null)
			{
				OnEvent(_event);
			}
		}
	}
}
