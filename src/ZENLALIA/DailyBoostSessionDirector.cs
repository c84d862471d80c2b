/*
 * Runs a daily-boost session. Start begins the session, and the ready event shows the daily-boost
 * screen with the background music stopped. The screen's play callback records analytics for the
 * first game and shows the instructions with no back button. Confirming the instructions removes
 * both screens and starts the game. Going back from the boost screen is offered only before the
 * first game has been played.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA
{
	public class DailyBoostSessionDirector : AbstractSessionDirector
	{
		public DailyBoostSessionDirector(IPlaySession _session, IAction _gobackAction) : base(_session, _gobackAction)
		{
		}
		
		public override void Start()
		{
			StartSession();
		}
		
		protected override void HandleReadyToStartGame()
		{
			ShowDailyBoostScreen();
		}
		
		protected override void HandleInstructionsStartGame()
		{
			DestroyBoostScreen();
			DestroyInstructions();
			StartGame();
		}
		
		private void ShowDailyBoostScreen()
		{
			SoundManager.instance.StopBGmusic();
			GameObject prefab = Resources.Load<GameObject>("Prefabs/Scenes/DailyBoost");
			
			MonoBehaviour currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			GameObject parent = currentScene.gameObject;
			
			m_boostScreen = NGUITools.AddChild(parent, prefab).AddComponent<DailyBoost>();
			// The go-back action may be null, which happens whenever the session's index is not 0.
			m_boostScreen.Initialize(Session, StandardActionFactory.CreateDelegate(PlayNext), GetGoBackAction());
		}
		
		private void PlayNext()
		{
			BroadcastPlayAnalytics();
			
			ShowInstructions(
				Session.CurrentGame, 
				ZENLALIA.Flow.SprocketActionFactory.DailyBoostPlayAction(Session.CurrentGameIndex, Session.CurrentGame, PlaySessionMode.DailyBoost),
				false // Never show back button when the user has started exercising... they need to complete the session.
			);
		}
		
		private void GoBack()
		{
			DestroyBoostScreen();
			DoGoBack();
		}

		private void DestroyBoostScreen()
		{
			Object.Destroy(m_boostScreen.gameObject);
		}
		
		private IAction GetGoBackAction()
		{
			// True only at index 0. Once a game has been played the user must finish the session.
			bool showButton = SessionInfo.CurrentGameIndex == 0;
			if(showButton)
			{
				// Shows the loading gears first, then removes the boost screen and runs the
				// director's go-back action.
				return new SequencialCompositeAction(
					ZENLALIA.Flow.ActionFactory.CreateShowLoadingGears(),
					StandardActionFactory.CreateDelegate(GoBack)
				);
			}
			return null;
		}
		
		private void BroadcastPlayAnalytics()
		{
			// Reports that the boost began only when the first game is about to be played.
			if(Session.CurrentGameIndex == 0)
			{
				ZENLALIAAnalytics.instance.DailyBoostBegan();
			}
		}

		private int SessionIndex
		{
			get { return ValleRia.Application.ServicesByType.GetService<IHistoricalMetricsProvider>().DailyBoostSessionsComplete; }
		}

		private DailyBoost m_boostScreen;
	}
}
