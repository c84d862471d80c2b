/*
 * Decides when to register for push notifications and runs the registration as a chain of actions.
 * Check sends each registration point to a handler. Android registers at app start; iOS registers
 * at app start or the main menu only once at least three games have been played in this version;
 * Forced always registers. On iOS, Register first runs a one-time prompt and then installs the
 * token provider before ZENLALIANotificationsHelper registers; other platforms run only that last
 * step.
 */
using System;

using Brimenex.Core;
using ValleRia.Core;
using ValleRia.PushNotifications;
using ValleRia.Actions;
using ValleRia.Application;

using ZENLALIA.Flow;
using ZENLALIA.Content;

using ValleRia.Logging;
using ValleRia.Utils.String;

namespace ZENLALIA
{
	public class NotificationsRegistrationHelper
	{
		public enum RegistrationPoint
		{
			AppStart,
			MainMenuScene,
			Forced
		}

		public NotificationsRegistrationHelper(object _tokenProviderConfig)
		{
			m_tokenProviderConfig = _tokenProviderConfig;
		}

		public void Check(RegistrationPoint _point)
		{
			Logger.Info("{0} Check({1})".Fmt(this, _point), null);

			switch (_point)
			{
			case RegistrationPoint.AppStart:
				HandleAppStartRegistration();
				break;
			case RegistrationPoint.MainMenuScene:
				HandleMainMenuRegistration();
				break;
			case RegistrationPoint.Forced:
				HandleForcedRegistration();
				break;
			}
		}

		private void HandleAppStartRegistration()
		{
			if (SW.PlatformIsAndroid) {
				Register(); // no dialog message yet for Android
			} else if (SW.PlatformIsIOS && IsiOSReadyToRegister) {
				Register(); // unlikely scenario, but could happen for any reason
			}
		}

		private void HandleMainMenuRegistration()
		{
			if (SW.PlatformIsIOS && IsiOSReadyToRegister) {
				Register();
			}
		}

		private void HandleForcedRegistration()
		{
			Register();
		}

		private void Register()
		{
			Logger.Info("{0} Register()".Fmt(this), null);

			IAction registerAction = new NullAction();

			if (SW.PlatformIsIOS) {
				registerAction = new SequencialCompositeAction(new IAction[]{
					GetPromoteRegistrationWithSprocket(),
					new DelegateAction(SetIOSTokenProvider),
				});
			}

			new SequencialCompositeAction(new IAction[]{
				registerAction,
				new DelegateAction(ZENLALIANotificationsHelper.Instance.RegisterForNotifications)
			}).Execute();
		}

		private void SetIOSTokenProvider()
		{
			// This step runs after the prompt, so the provider built from the config object given
			// to the constructor is in place just before registration.
			var tokenProviderDecorator = ServicesByType.GetService<ValleRia.PushNotifications.TokenProviderDecorator>();
			tokenProviderDecorator.SetProvider(new TokenProviderFactory(m_tokenProviderConfig).TokenProvider);
		}

		private IAction GetPromoteRegistrationWithSprocket()
		{
			IPerDeviceFlagMgr flagMgr = ServicesByType.GetService<IPerDeviceFlagMgr>();

			// The per-device flag makes the prompt show once per device. It is set inside the
			// sequence before the sprocket appears, so an interrupted prompt is not shown again.
			if (flagMgr.GetFlag(kRegistrationPromotionShown)) {
				return new NullAction();
			}

			// Input stays blocked for the whole four-second prompt and is released by the final
			// step.
			return new SequencialCompositeAction(new IAction[]{
				ActionFactory.CreateInvisibleBlocking(),
				new DelegateAction(() => flagMgr.SetFlagTrue(kRegistrationPromotionShown)),
				SprocketActionFactory.CreateShowTutorialSprocket("sprocket_prompt_allow_notifications"),
				new Delay(TimeSpan.FromSeconds(4)),
				SprocketActionFactory.CreateHideTutorialSprocket(),
				ActionFactory.CreateHideBlockingOverlay(),
			});
		}

		private bool IsiOSReadyToRegister
		{
			// Threshold example: 2 games played gives false, 3 gives true.
			get { return ZENLALIAMetrics.Instance.GetGamesPlayedInThisVersion() >= 3; }
		}

		const string kRegistrationPromotionShown = "notif_reg_prompt_shown";
		object m_tokenProviderConfig;
	}
}
