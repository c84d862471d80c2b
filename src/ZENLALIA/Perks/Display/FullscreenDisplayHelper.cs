/*
 * Creates full-screen perk notifications under a given parent object. Most effects get their
 * notification built and shown at once. The time-extension-end effect first plays a time-is-up
 * sound and a game-over message, and its notification is only shown from that message's callback.
 * Without a parent nothing is created and null is returned.
 */
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA.Perks.Display
{
	public class FullscreenDisplayHelper : EventDispatcher
	{
		
		private UnityEngine.GameObject m_parent;
		
		public FullscreenDisplayHelper(UnityEngine.GameObject _parent)
		{
			m_parent = _parent;
		}		


		
		public IQueuedNotification ShowNotification(string _perkID, string _effectType)
		{
			// A null parent is logged and yields null instead of a notification, so callers must
			// allow for a null result.
			if(m_parent == null)
			{
				Logger.Error("FullscreenDisplayHelper has a null parent and will ΝΟΤ display the perk notification: " + _perkID + " (" + _effectType + "). Make sure there are no 'orphan' instances of the FullscreenDisplayHelper (maybe a previous GameScene hasn't been destroyed properly).");
				return null;
			}
			if(_effectType == "time-extension-end")
			{
				return ShowTimeIsUp(_perkID, _effectType);
			}
			else
			{
				return ShowCommonNotification(_perkID, _effectType);
			}
		}

		private IQueuedNotification ShowCommonNotification(string _perkID, string _effectType)
		{
			PerkFullscreenNotification notification = CreateCommonNotification(_perkID, _effectType);
            notification.Show(_perkID, _effectType);
            return notification;
		}
		
		private PerkFullscreenNotification CreateCommonNotification(string _perkID, string _effectType)
		{			
			// The prefab is loaded from Resources and added as a child of the parent. The name
			// combines perk and effect, e.g. Perk_fullscreen_p1[extra-moves-end].
			UnityEngine.GameObject prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Petbots/InGamePerkNotificationFull");
			PerkFullscreenNotification notification = (NGUITools.AddChild(m_parent, prefab)).GetComponent<PerkFullscreenNotification>();
			notification.name = "Perk_fullscreen_" + _perkID + "[" + _effectType + "]";
			return notification;
		}						
		
		//Time is up has an 'animation' of its own so we need to special-case it
		private IQueuedNotification ShowTimeIsUp(string _perkID, string _effectType)
        {
			SoundManager.instance.PlaySoundOnce(GetTimeIsUpSound());
			PerkFullscreenNotification notification = CreateCommonNotification(_perkID, _effectType);
			notification.gameObject.SetActive(false); //We don´t want the notification to show up now
			
			UnityEngine.GameObject textObjPrefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/GameFlow/WatchTimeOut");
			// Show runs inside this callback, so the notification's animation and shown events
			// start only once the game-over message calls back. The object is returned below while
			// it is still inactive.
			GameSceneUtils.ShowGameOverMsg(m_parent, textObjPrefab, () => 
				{
					ZENLALIA.Flow.ActionFactory.CreateHideLoadingBG().Execute();
					notification.gameObject.SetActive(true); //Now we need to show the notification and blur background
					notification.Show(_perkID, _effectType);
				},				
				System.TimeSpan.FromSeconds(0.2));
			
			return notification;
		}

		private UnityEngine.AudioClip GetTimeIsUpSound()
		{
			// The clip comes from the GameSceneHelper found under the root of the current scene's
			// object. This requires the current scene to be a MonoBehaviour with such a helper
			// somewhere beneath its root.
			UnityEngine.MonoBehaviour behaviour = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as UnityEngine.MonoBehaviour;
			GameSceneHelper helper = ((UnityEngine.Component)behaviour.transform.root).GetComponentInChildren<GameSceneHelper>();
			UnityEngine.AudioClip clip = helper.SND_ID_TIME_IS_UP;
			return clip;
		}
    }
    
}
