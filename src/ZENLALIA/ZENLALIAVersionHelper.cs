/*
 * Decides whether to show a prompt to download a newer store build, as a predicate step in an
 * action flow. The closure from CheckForNewVersion finishes the step if the prompt was already
 * shown this session, within the last 24 hours, or three times for the current store version.
 * Otherwise it compares the store version from Luminus runtime variables with the local app
 * version. When the store version is newer, it shows the confirmation panel and records the time
 * and per-version count. The step stays ongoing until the panel callback executes _continue.
 */
using System;
using Brimenex.Core;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Logging;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;

namespace ZENLALIA
{
public class ZENLALIAVersionHelper
{
	private const string kLatestStoreVersionFormat = "latest_version_{0}";
	private const string kLastTimeShownPrompt = "latest_version_shown_last";
	/// <summary>
	/// Formatted with the store version, so each store version keeps its own count starting at 0.
	/// </summary>
	private const string kTimesShownPromptFormat = "latest_version_shown_times_{0}";

	private static ZENLALIAVersionHelper instance = new ZENLALIAVersionHelper();

	private bool m_shownInSession;

	private TimeSpan m_minTimeDiffToPrompt = TimeSpan.FromHours(24);
	private int m_maxTimesPerVersion = 3;

	private ZENLALIAVersionHelper()
	{
		m_shownInSession = false;
	}

	public static ZENLALIAVersionHelper Instance
	{
		get { return instance; }
	}

	public Func<PredicateActionResult> CheckForNewVersion(IAction _continue)
	{
		return () =>
		       {
			       if (m_shownInSession)
			       {
				       Logger.Debug("Latest version prompt already shown in session, won't show again.");
				       return PredicateActionResult.Finished;
			       }

			       if (ShownRecently)
			       {
				       Logger.Debug("Latest version prompt was shown very recently, won't show again.");
				       return PredicateActionResult.Finished;
			       }

			       if (ShownTooManyTimes)
			       {
				       Logger.Debug("Latest version prompt was shown too many times, won't show again.");
				       return PredicateActionResult.Finished;
			       }

			       // System.Version comparison, so 1.10.0 counts as newer than 1.9.2; the "0.0.0"
			       // store default is never greater than a valid local version, and a malformed
			       // string throws here.
			       if (new Version(StoreVersion) > new Version(LocalVersion))
			       {
				       PromptUserToDownloadApp(_continue);
				       return PredicateActionResult.Ongoing;
			       }
			       return PredicateActionResult.Finished;
		       };
	}

	private void PromptUserToDownloadApp(IAction _continue)
	{
		// Recorded before the panel is shown, so closing it with either button still counts toward
		// the 24-hour gap and the per-version limit.
		m_shownInSession = true;
		SW.Storage.Set(kLastTimeShownPrompt, DateUtils.GetUNIXTimestampUTC());

		int timesShown = SW.Storage.Get<int>(GetTimesShownKey(StoreVersion), 0);
		SW.Storage.Set(GetTimesShownKey(StoreVersion), timesShown + 1);

		ZENLALIA.Flow.ActionFactory.CreateShowConfirmationPanel(
				TextManager.Translate("new_version_available_msg"),
				TextManager.Translate("btnDownload"),
				TextManager.Translate("btnNotNow"), string.Empty,
				delegate(GenericPanel.Notification n)
				{
					if (n.accepted)
					{
						OpenStore();
					}

					_continue.Execute();
				}, null).Execute();
	}

	private bool ShownRecently
	{
		get
		{
			var lastTimeShown = DateUtils.dateFromUNIXTimestampUTC(SW.Storage.Get<long>(kLastTimeShownPrompt, 0));
			return DateTime.UtcNow - lastTimeShown < m_minTimeDiffToPrompt;
		}
	}

	private bool ShownTooManyTimes
	{
		get
		{
			int timesShown = SW.Storage.Get<int>(GetTimesShownKey(StoreVersion), 0);
			return timesShown >= m_maxTimesPerVersion;
		}
	}

	private string GetTimesShownKey(string _storeVersion)
	{
		return string.Format(kTimesShownPromptFormat, _storeVersion);
	}

	private void OpenStore()
	{
		UnityEngine.Application.OpenURL(AppCommon.GetMarketSpecificVar("appstore_app_url"));
	}

	private string LocalVersion
	{
		get { return SW.AppHelper.Version; }
	}

	private string StoreVersion
	{
		get { return Luminus.Instance.GetRuntimeEnvironmentVar(GetVersionKeyByPlatform(), "0.0.0"); }
	}

	private string GetVersionKeyByPlatform()
	{
		return string.Format(kLatestStoreVersionFormat, SW.CurrentPlatformName);
	}
}
}
