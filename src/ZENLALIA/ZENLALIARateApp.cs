using System;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.RateApp;
using ZENLALIA.Flow;

namespace ZENLALIA
{
	/// <summary>
	/// Asks the player to rate the app once enough significant play has been seen: finished
	/// minigames, bonus stars and level-ups add significance points; the prompt is blocked for
	/// a version already rated and for a while after the last prompt.
	/// </summary>
	public class ZENLALIARateApp
	{
		private const int kMinSignificance = 10;
		private const int kMinigameCompletedSignificance = 1;
		private const int kLevelUpSignificance = 3;
		private static readonly TimeSpan kMinDelayBetweenPrompts = TimeSpan.FromDays(3);

		private static ZENLALIARateApp s_instance;

		private RateAppMgr m_mgr;

		public static ZENLALIARateApp Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new ZENLALIARateApp();
				}
				return s_instance;
			}
		}

		private ZENLALIARateApp()
		{
			m_mgr = new RateAppMgr(SW.Storage, SW.AppHelper);
			m_mgr.ResetSignificantScoreOnReminder = true;
			m_mgr.RegisterBlockingRule(new RatedCurrentVersionBlockRule(m_mgr.ValueMgr, SW.AppHelper));
			m_mgr.RegisterBlockingRule(new PromptedRecentlyBlockRule(m_mgr.ValueMgr, kMinDelayBetweenPrompts));
			m_mgr.RegisterAllowingRule(new TotalSignificanceRateAppRule(m_mgr.ValueMgr, kMinSignificance));
		}

		public void HandleUserCompletedMiniGame()
		{
			m_mgr.HandleUserDidCompleteSignificantEvent(kMinigameCompletedSignificance);
		}

		public void HandleUserBonusLevel(int _stars)
		{
			m_mgr.HandleUserDidCompleteSignificantEvent(_stars);
		}

		public void HandleUserLevelledUp(int _level)
		{
			m_mgr.HandleUserDidCompleteSignificantEvent(kLevelUpSignificance);
		}

		public bool HasRatedAnyVersion()
		{
			return m_mgr.ValueMgr.GetRatedVersions().Count > 0;
		}

		/// <summary>
		/// Shows the rate-us panel when the rules allow it now.
		/// </summary>
		public void CheckRateNow()
		{
			RateRuleResults result = m_mgr.ShouldAllowDetailed();
			if (!result.Allow)
			{
				ZENLALIAAnalytics.instance.RateAppBlocked(result.DecidingRule, m_mgr.ValueMgr);
				return;
			}
			ZENLALIAAnalytics.instance.RateAppAllowed(result.DecidingRule, m_mgr.ValueMgr);
			m_mgr.HandleUserPromptedToRateApp();
			ActionFactory.CreateShowRateUsUpsellPanel(
				HasRatedAnyVersion(),
				new DelegateAction(HandleUserWillRate),
				new DelegateAction(m_mgr.HandleUserAskedForReminder)).Execute();
		}

		private void HandleUserWillRate()
		{
			m_mgr.HandleUserDidRateApp();
			ZENLALIAAnalytics.instance.RateApp();
			string url = AppCommon.GetMarketSpecificVar("appstore_rate_url");
			if (!string.IsNullOrEmpty(url))
			{
				UnityEngine.Application.OpenURL(url);
			}
		}
	}
}
