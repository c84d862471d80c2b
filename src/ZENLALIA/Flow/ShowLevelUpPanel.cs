/*
 * Shows the level-up panel with a translated greeting, the rewards for the level and a collect
 * button, then finishes; collecting happens later from the button callback. Pressing collect shows
 * loading gears and requests the level's reward. On the next TransactionComplete, the gears are
 * hidden, a follow-up action runs and the reward is reported to analytics. The guided game flow
 * supplies the follow-up; when it returns a null action, the callback given at construction is
 * used.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia;
using Brimenex.Resources;
using Brimenex.Events;
using Brimenex.Core;
using ZENLALIA.Scenes;

namespace ZENLALIA.Flow
{
    public class ShowLevelUpPanel : AbstractAction 
    {
        private int m_level;
        private GameObject m_gameObj;

        private IAction m_callback;

        public ShowLevelUpPanel(int _level, IAction _callback = null, GameObject _gameObj = null)
        {
            m_level = _level;
            m_gameObj = _gameObj;
            // A null callback is replaced with a NullAction, so the collect path can always call
            // Execute on it.
            m_callback = (_callback != null) ? _callback : new NullAction();
        }

        protected override void ExecuteNow()
        {       
			GenericPanel.CreateLevelUpPanel(Message, m_level, LevelRewards, TextManager.Translate("btnCollectLevelRewards"), GetOnCollect(), m_gameObj);
            Finish();
        }

		private GenericPanel.callbackDel GetOnCollect()
		{
			return delegate(GenericPanel.Notification _n)
			{
				// The listener is registered before the collect request is sent, so a completion
				// raised during CollectResource is still caught.
				EventReceiver<TransactionComplete>.ListenOnce(Luminus.Instance, delegate(TransactionComplete _ev)
				{
					ActionFactory.CreateHideLoadingGears().Execute();
					GetCustomAction().Execute();
                    ZENLALIAAnalytics.instance.LevelUpReward(m_level);

				});
				ActionFactory.CreateShowLoadingGears().Execute();
				ZENLALIALumHelper.Instance.CollectResource(LevelInfoUtils.GetLevelID(m_level));
			};
		}

        private IAction GetCustomAction()
        {
			IAction result = ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>().OnLevelUpRewardCollected(m_level);
			if (NullAction.ActionIsNull(result))
			{
                return m_callback;
			}
			return result;
        }

        private string Message
        {
            get
            {
                string text = TextManager.Translate("level_up_msg");
                string userName = UserName;
                if (!string.IsNullOrEmpty(userName))
                {
                    // The name gets a leading comma and space only when present. For level 5, the
                    // format receives 5 and ", " plus the first name, or 5 and an empty string
                    // when no user is known.
                    userName = ", " + userName;
                }
                string result = string.Format(text, m_level, userName);
                return result;
            }
        }

		private ResourceCollection LevelRewards
        {
            get
            {
                return ValleRia.Application.ServicesByType.GetService<ILevelInfoProvider>().GetRewardsAtLevel(m_level);
            }
        }

        private string UserName
        {
            get
            {
                ValleRia.Social.LocalUser user = ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed;
                ValleRia.Logging.Logger.Info(" ProfilePanel.UserName --> user="+user, null);
                if (user == null)
                {
                    return string.Empty;
                }
                return user.FirstName;
            }
        }
    }
}
