using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NUnit.Framework;
using GameServer;
using UnityEngine;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Events;
using ZENLALIA.Content;
using ZENLALIA.Events;
using ZENLALIA.Flow;

namespace ZENLALIA.Tests.Locked
{
	/// <summary>
	/// What a purchase or a sign-in locks, played behind the lock: the program started in this process (its first
	/// scene, the server stand-in as player/ starts it, the main menu), the access granted by the test's own call,
	/// then the session started as a player starts it, from the play panel or the game's card and the instructions'
	/// play button through the games' scenes (their layouts in src/Scenes) to the results and the session's
	/// game_score on the server, with no exception logged by the program.
	/// </summary>
	[TestFixture]
	public class LockedPlayTests
	{
		private LocalGameServer m_server;
		private readonly List<string> m_exceptions = new List<string>();

		private static string Level
		{
			get { return ZENLALIA.Scenes.Scenes.Instance.CurrentScene != null ? ZENLALIA.Scenes.Scenes.Instance.CurrentLevelName : null; }
		}

		/// <summary>
		/// Runs frames (with the backend's answers arriving in between) until the condition holds.
		/// </summary>
		private static void RunUntil(Func<bool> _condition, string _what, int _seconds = 120)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(_seconds);
			while (!_condition())
			{
				Assert.Less(DateTime.UtcNow, end, "timed out waiting for " + _what);
				EngineLoop.Step();
				Thread.Sleep(1);
			}
		}

		private static void Run(float _seconds)
		{
			float end = Time.time + _seconds;
			RunUntil(() => Time.time >= end, _seconds + " s of the game");
		}

		/// <summary>
		/// Taps an answer once the game's scene takes one and its collider is on.
		/// </summary>
		private static void Answer(Func<GameObject> _answer)
		{
			RunUntil(() => {
				GameScene scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as GameScene;
				GameObject answer = _answer();
				Collider2D collider = answer != null ? answer.GetComponent<Collider2D>() : null;
				return scene != null && scene.AreInteractionsAllowed() && scene.IsTouchEnabled() && collider != null && collider.enabled;
			}, "the scene to take an answer");
			Tap(_answer());
		}

		private static void Answer(string _path)
		{
			Answer(() => EngineLoop.FindAll(_path).Find(_go => true));
		}

		/// <summary>
		/// A tap as player/ gives it: the touch goes down on the active object at the path, comes up, and clicks.
		/// </summary>
		private static void Tap(string _path)
		{
			List<GameObject> found = EngineLoop.FindAll(_path);
			Assert.IsNotEmpty(found, "no active object " + _path);
			Tap(found[0]);
		}

		private static void Tap(GameObject target)
		{
			UICamera.touchCount = 1;
			UICamera.lastTouchObjects.Add(new List<GameObject> { target });
			UICamera.currentTouch.current = target;
			UICamera.hoveredObject = target;
			UICamera.lastWorldPosition = target.transform.position;
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			UICamera.touchCount = 0;
		}

		/// <summary>
		/// A drag as player/ gives it (press, drag, release): the item is pressed, dragged to the place, and let go there
		/// over the surface.
		/// </summary>
		private static void Drag(GameObject _item, GameObject _surface, GameObject _place)
		{
			UICamera.touchCount = 1;
			UICamera.lastWorldPosition = _item.transform.position;
			_item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			_item.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
			Vector3 delta = _place.transform.position - _item.transform.position;
			UICamera.hoveredObject = _surface;
			UICamera.lastWorldPosition = _place.transform.position;
			_item.SendMessage("OnDrag", new Vector2(delta.x, delta.y), SendMessageOptions.DontRequireReceiver);
			_surface.SendMessage("OnDragOver", _item, SendMessageOptions.DontRequireReceiver);
			_item.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			_surface.SendMessage("OnDrop", _item, SendMessageOptions.DontRequireReceiver);
			_item.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			UICamera.touchCount = 0;
		}

		/// <summary>
		/// The main menu built again, as after another screen (its play panel shows the locks as they now stand), its
		/// play button, and a button of the play panel.
		/// </summary>
		private void TapOnThePlayPanel(string _button)
		{
			ZENLALIA.Scenes.Scenes.Instance.GoToScene("FreePlayMenuScene");
			RunUntil(() => Level == "FreePlayMenuScene", "the free-play menu");
			Run(3);
			ZENLALIA.Scenes.Scenes.Instance.GoToScene("MainMenu");
			RunUntil(() => Level == "MainMenu", "the main menu");
			Run(5);
			Tap("UI Root/Panel/panel_back_clip/panel_back/buttons-grid/btn-play");
			Run(2);
			Tap("UI Root/panel_front/panel_container/buttons-grid/" + _button);
		}

		[OneTimeSetUp]
		public void StartTheProgram()
		{
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "zenlalia-locked-tests", Guid.NewGuid().ToString("N")));
			m_server = Program.StartServerForTheProgram();
			Program.RegisterScenes();
			UnityEngine.Application.logMessageReceived += (_text, _stack, _type) => {
				if (_type == LogType.Exception) m_exceptions.Add(_text + _stack);
			};
			EngineLoop.LoadFirstScene("StartScene0");
			RunUntil(() => Level == "MainMenu", "the main menu");
		}

		/// <summary>
		/// Each session starts from the main menu, where what a results screen had begun (the tutorial's next steps)
		/// stops.
		/// </summary>
		[SetUp]
		public void BackToTheMainMenu()
		{
			if (Level != "MainMenu")
			{
				ZENLALIA.Scenes.Scenes.Instance.GoToScene("MainMenu");
				RunUntil(() => Level == "MainMenu", "the main menu");
			}
			Run(3);
		}

		[OneTimeTearDown]
		public void EndTheProgram()
		{
			EngineLoop.Reset();
			Luminus.Reset();
			m_server.Dispose();
			Environment.SetEnvironmentVariable("ZENLALIA_SERVER_URL", null);
			Environment.SetEnvironmentVariable("ZENLALIA_CONNECTIVITY_HOST", null);
		}

		/// <summary>
		/// The program logged no exception since the last look (the set-up's return to the main menu included).
		/// </summary>
		private void AssertNoException()
		{
			List<string> exceptions = new List<string>(m_exceptions);
			m_exceptions.Clear();
			Assert.IsEmpty(exceptions);
		}

		/// <summary>
		/// The test's own grant: the server gives the player the resource, and the program loads the player's state.
		/// </summary>
		private void Grant(string _resource)
		{
			m_server.GetAccount(Luminus.Instance.UserToken).State[_resource] = 1;
			LoadPlayersState();
		}

		private void LoadPlayersState()
		{
			bool loaded = false;
			EventReceiver<StandardContentLoaded>.ListenOnce(Luminus.Instance, _ev => loaded = true);
			Luminus.Instance.RequestStandardUserContent();
			RunUntil(() => loaded, "the player's state");
		}

		/// <summary>
		/// A premium game, open with the eternal heart: its card in the free-play menu is brought to the centre and
		/// tapped, then from its instructions' play button _play answers in its scene, and the time runs out to the
		/// results (let finish) and the session's game_score.
		/// </summary>
		private GameResultInfo PlayPremiumGame(string _game, Action _play)
		{
			Assert.IsTrue(GameAvailUtils.IsPremiumOnly(_game), _game + " is premium-only for a new player");
			// The player is past the tutorial's guided quick games (the server's count), so the free-play menu scrolls.
			m_server.GetAccount(Luminus.Instance.UserToken).Metrics[GameScoreConsts.GetTotalSessionsID(PlaySessionMode.QuickGame)] = 4;
			Grant("FreePass");

			TapOnThePlayPanel("btn-quick_game");
			RunUntil(() => Level == "FreePlayMenuScene", "the free-play menu");
			Run(5);
			// As player/'s press, drag and release: the card dragged over the centred one comes to the centre.
			GameObject card = GameObject.Find("UI Root/Scene/scrollView/scrollGrid/" + _game);
			GameObject centred = GameObject.Find("UI Root/Scene/scrollView/scrollGrid").GetComponent<UICenterOnChild>().centeredObject;
			Drag(card, centred, centred);
			Run(3);
			Tap(card);
			RunUntil(() => EngineLoop.FindAll("MinigameInstructions/ButtonPlay/play_btn_cont/play_btn").Count > 0, "the play button of the instructions");
			// The button slides in.
			Run(5);
			IPlaySessionInfoProvider session = ValleRia.Application.ServicesByType.GetService<IPlaySessionInfoProvider>();
			GameResultInfo result = null;
			EventReceiver<PlaySessionMiniGameCompleted>.ListenOnce(session, _ev => result = _ev.Results);
			Tap("MinigameInstructions/ButtonPlay/play_btn_cont/play_btn");
			RunUntil(() => ZENLALIA.Scenes.Scenes.Instance.CurrentScene is GameScene, "the scene of " + _game);
			Assert.AreEqual(_game, Level);
			// The countdown.
			Run(4);
			_play();
			RunUntil(() => result != null && ZENLALIA.Scenes.Scenes.Instance.CurrentScene is FreePlayResult, "the results");
			// The results take no taps while they roll in, then take them once they have shown all.
			UIButton share = GameObject.Find("ResultsScreenFreePlay/common-results/btn-fb").GetComponent<UIButton>();
			RunUntil(() => !share.enabled, "the results rolling in");
			RunUntil(() => share.enabled, "the results shown");
			AssertNoException();

			Assert.AreEqual(_game, result.gameId);
			Assert.Greater(result.correctAnswers + result.wrongAnswers, 0, "answers counted");
			// The server applied the session's game_score, and the player holds what it gave.
			LocalGameServer.Account account = m_server.GetAccount(Luminus.Instance.UserToken);
			Assert.AreEqual(1, ServerMetric(GamesPlayed(_game)));
			int xp;
			account.State.TryGetValue("xp", out xp);
			Assert.AreEqual(xp, Luminus.Instance.GetResourceCount("xp"));
			return result;
		}

		[Test]
		public void MatchingEndsBehindTheEternalHeart()
		{
			GameResultInfo result = PlayPremiumGame("MatchingEnds", () => {
				Answer("UI Root/Scene/optionLeft");
				Answer("UI Root/Scene/optionRight");
			});

			Assert.AreEqual(2, result.correctAnswers + result.wrongAnswers);
		}

		[Test]
		public void ScrambledWordsBehindTheEternalHeart()
		{
			// Each round opens the windows of its answers only.
			GameResultInfo result = PlayPremiumGame("ScrambledWords", () => {
				Func<GameObject> open = () => {
					ScrambledWordsButton button = Array.Find(UnityEngine.Object.FindObjectsOfType<ScrambledWordsButton>(), _b => !_b.isClosed);
					return button != null ? button.gameObject : null;
				};
				Answer(open);
				Answer(open);
			});

			Assert.AreEqual(2, result.correctAnswers + result.wrongAnswers);
		}

		[Test]
		public void SizeMattersBehindTheEternalHeart()
		{
			GameResultInfo result = PlayPremiumGame("SizeMatters", () => {
				Answer("UI Root/Scene/up");
				Answer("UI Root/Scene/down");
			});

			Assert.AreEqual(2, result.correctAnswers + result.wrongAnswers);
		}

		[Test]
		public void WheelOfColorsBehindTheEternalHeart()
		{
			// The right button of the round shown, then a wrong one of the next.
			GameResultInfo result = PlayPremiumGame("WheelOfColors", () => {
				WheelOfColorsScene scene = UnityEngine.Object.FindObjectOfType<WheelOfColorsScene>();
				Answer(() => scene.colliders[scene.lp.rightIndex].gameObject);
				Answer(() => scene.colliders[scene.lp.wrongIndices[0]].gameObject);
			});

			Assert.AreEqual(1, result.correctAnswers);
			Assert.AreEqual(1, result.wrongAnswers);
		}

		/// <summary>
		/// Plays each game of a session of several games from its instructions' play button, each game's results
		/// going on to the next, to the session's results.
		/// </summary>
		private void PlaySession(IList<string> _games)
		{
			for (int i = 0; i < _games.Count; i++)
			{
				RunUntil(() => EngineLoop.FindAll("MinigameInstructions/ButtonPlay/play_btn_cont/play_btn").Count > 0, "the play button of the instructions");
				Run(5);
				Tap("MinigameInstructions/ButtonPlay/play_btn_cont/play_btn");
				RunUntil(() => ZENLALIA.Scenes.Scenes.Instance.CurrentScene is GameScene, "the scene of " + _games[i]);
				Assert.AreEqual(_games[i], Level);
				RunUntil(() => ZENLALIA.Scenes.Scenes.Instance.CurrentScene is FreePlayResult, "the results of " + _games[i]);
				Run(10);
				Tap("ResultsScreenFreePlay/Buttons/ButtonPlay/Button");
			}
			RunUntil(() => ZENLALIA.Scenes.Scenes.Instance.CurrentScene is ChallengeGameResultScene, "the session's results");
			// Its rollers and skill sliders run.
			Run(15);
			AssertNoException();
		}

		/// <summary>
		/// A metric of the player's on the server (0 while there is none).
		/// </summary>
		private int ServerMetric(string _name)
		{
			Newtonsoft.Json.Linq.JToken value = m_server.GetAccount(Luminus.Instance.UserToken).Metrics[_name];
			return value != null ? (int)value : 0;
		}

		private static string GamesPlayed(string _game)
		{
			return GameScoreConsts.GetMiniGameSpecificMetric(GameScoreConsts.kTotal_games_by_minigame, _game);
		}

		/// <summary>
		/// Plays the session (PlaySession) and checks that the server applied its game_score: one more session of the
		/// mode, one more game of each.
		/// </summary>
		private void PlayScoredSession(PlaySessionMode _mode, IList<string> _games)
		{
			int sessions = ServerMetric(GameScoreConsts.GetTotalSessionsID(_mode));
			List<int> played = new List<int>();
			foreach (string game in _games)
			{
				played.Add(ServerMetric(GamesPlayed(game)));
			}

			PlaySession(_games);

			RunUntil(() => ServerMetric(GameScoreConsts.GetTotalSessionsID(_mode)) > sessions, "the session's game_score");
			Assert.AreEqual(sessions + 1, ServerMetric(GameScoreConsts.GetTotalSessionsID(_mode)));
			for (int i = 0; i < _games.Count; i++)
			{
				Assert.AreEqual(played[i] + 1, ServerMetric(GamesPlayed(_games[i])), _games[i]);
			}
		}

		[Test]
		public void ACustomWorkoutBehindItsPurchase()
		{
			Assert.IsFalse(ZENLALIALumHelper.Instance.IsCustomWorkoutUnlocked);
			Grant("CustomWorkout");
			TapOnThePlayPanel("btn-workout");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CreateSessionPanel>() != null, "the workout panel");
			Run(2);
			CreateSessionPanel panel = UnityEngine.Object.FindObjectOfType<CreateSessionPanel>();
			// Play with its slots empty says so.
			Tap("WorkoutCreateSessionPanel/playButton/Button");
			RunUntil(() => EngineLoop.FindAll("GenericPanel/panel-frame/panel-contents-grid/buttons-container/notification/ok").Count > 0, "the empty slots' notice");
			Tap("GenericPanel/panel-frame/panel-contents-grid/buttons-container/notification/ok");
			Run(2);

			// Each game's tile dragged into a slot.
			IList<string> games = new List<string> { "Solo", "SpeedMatch", "WordLength", "WhatHasChanged" };
			GameIconFrame[] slots = panel.selectedPanel.GetComponentsInChildren<GameIconFrame>();
			for (int i = 0; i < games.Count; i++)
			{
				GameIconTile tile = Array.Find(UnityEngine.Object.FindObjectsOfType<GameIconTile>(), _tile => _tile.GameID == games[i]);
				Drag(tile.gameObject, panel.selectedPanel.gameObject, slots[i].gameObject);
				Run(1);
				Assert.AreEqual(i, panel.GetSelectionIndex(tile), games[i]);
			}
			Tap("WorkoutCreateSessionPanel/playButton/Button");
			PlayScoredSession(PlaySessionMode.CustomWorkout, games);
		}

		[Test]
		public void ADailyBoostBehindItsSignIn()
		{
			Assert.IsFalse(ZENLALIALumHelper.Instance.IsDailyBoostUnlocked);
			// The test's own call opens the sign-in's lock.
			ValleRia.Application.ServicesByType.GetService<ModifiableFeatureAccessProvider>().SetEnabled(GameFeature.DailyBoost, true);
			TapOnThePlayPanel("btn-daily_boost");
			// The reel rolls the session's games, and its play button goes on to the first; it goes on by itself to the
			// others.
			RunUntil(() => EngineLoop.FindAll("DailyBoost/ButtonPlay/Button").Count > 0, "the daily boost's reel");
			Run(15);
			IList<string> games = new List<string>(ValleRia.Application.ServicesByType.GetService<IPlaySessionInfoProvider>().AllGames);
			Tap("DailyBoost/ButtonPlay/Button");
			PlayScoredSession(PlaySessionMode.DailyBoost, games);
		}
	}
}
