/*
 * Runs the screens around one play session: the constructor registers the session with the
 * services and subscribes to its events, and a PlaySessionReadyToPlay event calls the subclass's
 * HandleReadyToStartGame. ShowInstructions builds the instructions screen under the current scene.
 * When the player confirms, the voucher check runs, then energy is charged, then the subclass's
 * HandleInstructionsStartGame runs. Destroy undoes the subscription and the service registration,
 * so call it when the director is no longer used.
 */
using UnityEngine;
using System;
using ValleRia.Events;
using ValleRia.Actions;
using ZENLALIA.Events;

namespace ZENLALIA
{
	public abstract class AbstractSessionDirector : IPlaySessionDirector, ValleRia.Events.IEventReceiver
	{
		public abstract void Start();

		protected abstract void HandleReadyToStartGame();
		protected abstract void HandleInstructionsStartGame();

		public AbstractSessionDirector(IPlaySession _session, IAction _gobackAction)
		{
			m_session = _session;
			m_gobackAction = _gobackAction;

			// The session is set up with the services before this director starts listening to it.
			ServicesSetup.SetupPlaySession(m_session);
			m_session.AddListener(this);
		}

		public void Destroy()
		{
			m_session.RemoveListener(this);
			// Removes the session-info service registration made by ServicesSetup.SetupPlaySession
			// in the constructor.
			ValleRia.Application.ServicesByType.RemoveService(typeof(IPlaySessionInfoProvider));
		}
		
		protected void StartSession()
		{
			Session.StartSession();
		}
		
		protected void StartGame()
		{
			m_session.StartGame();
		}

		protected void ShowInstructions(string _game, IAction _onReady, bool _showBackBtn)
		{
			UIAtlas atlas = Resources.Load<UIAtlas>("Prefabs/Instructions/instructions-atlas");
			GameObject instructionsPrefab = Resources.Load<GameObject>("Prefabs/Instructions/InstructionsScreen");

			// Expects the current scene to be a MonoBehaviour; both the atlas selector and the
			// instructions screen are attached to its GameObject.
			MonoBehaviour currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			GameObject parent = currentScene.gameObject;

			AtlasSelector selector = parent.AddComponent<AtlasSelector>();
			selector.dummyAtlases = new UIAtlas[] {atlas};
			// The minigame's own atlases are looked up under "MiniGames/<game>", and the shared
			// instructions atlas is passed as the dummy atlas.
			selector.path = "MiniGames/" + _game; 
			selector.ReloadAtlases(true);

			GameObject screen = NGUITools.AddChild(parent, instructionsPrefab);
			m_instructions = screen.GetComponent<InstructionsScreen>();
			m_instructions.name = "MinigameInstructions";

			// The back action is null when _showBackBtn is false. The will-start callback goes
			// through the voucher and energy checks before the subclass starts the game.
			m_instructions.Initialize(
				_game,
				m_session.SessionMode,
				_onReady, 
				DelegateActions.Create(HandleInstructionsWillStartGame), 
				GetBackAction(_showBackBtn) 
			);
			
			m_instructions.Play();

			ZENLALIAAnalytics.instance.MinigamePrepared(Session);
		}
		
		protected void DestroyInstructions()
		{
			UnityEngine.Object.Destroy(m_instructions.gameObject);
		}

		private IAction GetBackAction(bool _showBackBtn)
		{
			if(_showBackBtn)
			{
				return StandardActionFactory.CreateDelegate(HandleInstructionsGoBack);
			}
			return null;
		}

		/// <summary>
		/// Removes the instructions screen before running the go-back action, so the screen does
		/// not stay open in the scene.
		/// </summary>
		private void HandleInstructionsGoBack()
		{
			DestroyInstructions();
			m_gobackAction.Execute();
		}

		protected void DoGoBack()
		{
			if(m_gobackAction != null)
			{
				m_gobackAction.Execute();
			}
		}
		
		protected void HandleInstructionsWillStartGame()
		{
			// Energy is charged and the game started only inside the callback, that is, after the
			// voucher check finishes.
			PlaySessionUtils.CheckConsumeVouchersInQuickGame(Session, DelegateActions.Create(() => {
				CheckConsumeEnergy();
				HandleInstructionsStartGame();
			}));
		}

		protected void CheckConsumeEnergy()
		{
			// The cost is for the session's UpcomingGame, the entry one index past
			// CurrentGameIndex, and nothing is consumed when it is zero or negative.
			int cost = GetEnergyCostForUpcomingMinigame();
			if(cost > 0)
			{
				IEnergyMgr energyMgr = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>();
				energyMgr.Consume(cost);
			}
		}

		protected IPlaySession Session
		{
			get { return m_session; }
		}
		
		protected int GetEnergyCostForUpcomingMinigame()
		{
			IRealEnergyCostProvider energyProvider = ValleRia.Application.ServicesByType.GetService<IRealEnergyCostProvider>();
			return energyProvider.GetEneryCostForSession(m_session.SessionMode, new System.Collections.Generic.List<string>(){m_session.UpcomingGame});
		}
		
		public IPlaySessionInfoProvider SessionInfo
		{
			get { return m_session; }
		}

		public void notify (ValleRia.Events.Event _event)
		{
			// Only the ready-to-play event is handled; every other event type is ignored.
			if(_event.type == PlaySessionReadyToPlay.EVENT_ID)
			{
				HandleReadyToStartGame();
			}
		}

		private IPlaySession m_session;
		private InstructionsScreen m_instructions;
		private IAction m_gobackAction;
	}
}
