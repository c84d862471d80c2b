/*
 * Reacts to a user switch by resetting the account through a scripted sequence. Init registers the
 * singleton with the dispatch proxy and the migration helper, and notify routes their events by
 * type string. A UserTokenApplied event that reports a switched user arms a one-shot wait for the
 * next UserStateChange. That change opens SettingsScene and, once the scene is ready, shows a
 * progress panel and runs the post-login migrations. Migration progress events then update that
 * panel, and the completion event hides it and shows a notification that leads to MainMenu.
 */
using ValleRia.Events;
using Facebook.Unity;
using System;
using ZENLALIA.Migration;
using ValleRia.Actions;
using Brimenex.Core;
using ZENLALIA.Flow;
using Brimenex.Events;

namespace ZENLALIA
{
	public class ZENLALIAAccountSwitchSupervisor:IEventReceiver
	{
		/// <summary>
		/// Set from MigrationQueueStarted and overwritten by each later queue start.
		/// </summary>
		private int m_totalMigrations;

		private static ZENLALIAAccountSwitchSupervisor instance;
		static Action s_callback;
		private ZENLALIAAccountSwitchSupervisor(){
		}

		public static ZENLALIAAccountSwitchSupervisor Instance{
			get{ 
				// Created on first access; the constructor is private, so this property is the
				// only source of the object.
				if(instance == null )
				{
					instance = new ZENLALIAAccountSwitchSupervisor();
				}
				return instance;
			}
		}

		public void Init()
		{
			LuminusDispatchProxy.Instance.AddListener(this);
			ZENLALIA.Migration.ZENLALIAMigrationHelper.Instance.AddListener (this);
		}

		private void HandleNewToken(UserTokenApplied _event)
		{
			// Only a real user switch triggers the reset. ListenOnce handles just the next
			// UserStateChange, so each switch arms a single reset.
			if (_event.UserSwitched) {
				EventReceiver<UserStateChange>.ListenOnce (LuminusDispatchProxy.Instance, HandleUserStateChange);
			}
		}

		private void HandleUserStateChange(UserStateChange _ev)
		{
			// The steps run in order: loading gears, a 30 ms delay, then opening SettingsScene.
			// The restart action waits for the scene-ready trigger, so the panel is shown on the
			// loaded scene.
			IAction action = StandardActionFactory.CreateSequentialComposite(
				ActionFactory.CreateShowLoadingGears(),
				new Delay(TimeSpan.FromMilliseconds(30)),
				ActionFactory.CreateOpenScene("SettingsScene"),
				StandardActionFactory.CreateTriggeredAction(InitiateRestart(), TriggerFactory.CreateSceneReady("SettingsScene"))
			);
			Flow.Flow.Instance.RunAction(action);
		}

		private IAction InitiateRestart()
		{
			// The panel name "GenericProgressPanel" must match the name used by the progress
			// update and hide calls, or those calls target a different panel.
			IAction restartAction = new SequencialCompositeAction(
				ActionFactory.CreateShowProgressPanel(TextManager.Translate("msgResettingAccount"), "GenericProgressPanel"),
				new Delay(TimeSpan.FromSeconds(2)),
				new DelegateAction(()=>{ZENLALIAMigrationHelper.Instance.RunMigrations (MigrationLoginPolicy.PostLogin);})
			);
			return restartAction;
		}

		private void HandleMigrationQueueStarted(MigrationQueueStarted _event)
		{
			m_totalMigrations = _event.TotalMigrations;
		}

		private void HandleMigrationProgress(MigrationQueueProgress _event)
		{
			// Each progress event updates the panel at once, outside the Flow runner.
			ActionFactory.CreateUpdateProgressPanel (_event.Progress,"GenericProgressPanel").Execute ();

		}

		private void HandleMigrationQueueComplete(MigrationQueueComplete _event)
		{
			// Waits two seconds before hiding the panel. It then shows the notification, with
			// opening MainMenu as the action passed to it.
			new SequencialCompositeAction (
				new Delay(TimeSpan.FromSeconds(2)),
				ActionFactory.CreateHideProgressPanel("GenericProgressPanel"),
				ActionFactory.CreateShowNotificationPanel (TextManager.Translate ("msgResettingAccountComplete"),
					TextManager.Translate ("btnGreat"),
					ActionFactory.CreateOpenScene ("MainMenu"))
			).Execute();
		}

		#region IEventReceiver implementation

		public void notify (Event _event)
		{
			// Casts use "as", so an event whose type string does not match its class reaches its
			// handler as null.
			if (_event.type == "UserTokenApplied") {
				HandleNewToken (_event as UserTokenApplied);
			} else if (_event.type == "MigrationQueueStarted") {
				HandleMigrationQueueStarted (_event as MigrationQueueStarted);
			} else if (_event.type == "MigrationQueueProgress") {
				HandleMigrationProgress (_event as MigrationQueueProgress);
			} else if (_event.type == "MigrationQueueComplete") {
				HandleMigrationQueueComplete (_event as MigrationQueueComplete);
			}
		}

		#endregion
	}
}
