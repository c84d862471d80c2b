using System;
using System.Collections.Generic;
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
