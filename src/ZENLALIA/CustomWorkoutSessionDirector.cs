/*
 * Runs a custom-workout session. Start begins the session, and the ready event opens a
 * create-session panel listing the minigames available to play. The panel's play callback shows
 * the instructions for the current game, with no back button. Confirming the instructions removes
 * both the panel and the instructions screen, then starts the game.
 */
using System.Collections.Generic;			
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA
{
	public class CustomWorkoutSessionDirector : AbstractSessionDirector
	{
		public CustomWorkoutSessionDirector(IPlaySession _session, IAction _gobackAction) : base(_session, _gobackAction)
		{
		}

		public override void Start()
		{
			StartSession();
		}

		protected override void HandleReadyToStartGame()
		{
			ShowCustomWorkoutScreen();
		}

		private void PlayNext()
		{
			ShowInstructions(
				Session.CurrentGame, 
				ZENLALIA.Flow.SprocketActionFactory.CustomWorkoutPlayAction(Session.CurrentGameIndex, Session.CurrentGame),
				false
			);
		}

		private void ShowCustomWorkoutScreen()
		{
			MonoBehaviour currentScene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
			GameObject parent           = currentScene.gameObject;
			GameObject prefab           = Resources.Load<GameObject>("Prefabs/Scenes/Workout/WorkoutCreateSessionPanel");
			
			m_createSessionPanel = NGUITools.AddChild(parent, prefab).GetComponent<CreateSessionPanel>();
			// The director listens to the panel, but no notify override is declared in this class.
			m_createSessionPanel.AddListener(this);
			
			// The available minigames are copied into an array before they are passed to the
			// panel.
			IList<string> allMinigames = ZENLALIALumHelper.Instance.GetAvailableMinigamesToPlay().ToArray();
			m_createSessionPanel.Init(allMinigames, Session, StandardActionFactory.CreateDelegate(PlayNext));
		}

		private void DestroyCustomWorkout()
		{
			// Guarded, because the panel exists only after the ready event has shown it.
			if(m_createSessionPanel != null)
			{
				UnityEngine.Object.Destroy(m_createSessionPanel.gameObject);
			}
		}
		
		protected override void HandleInstructionsStartGame()
		{
			DestroyCustomWorkout();
			DestroyInstructions();
			StartGame();
		}

		private CreateSessionPanel m_createSessionPanel;
	}
}
