/*
 * Base for on-screen perk notifications. Show fills in the title, icon and description for a perk,
 * lets the subclass start its own display, plays the perk's sound and then an intro sound, and
 * raises the shown events. Subclasses call OnAnimComplete when their animation ends, which raises
 * the matching removed events.
 */
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA.Perks.Display
{
	public abstract class AbstractPerkNotification : AbstractQueuedNotification, IPerkNotification
	{				
		/// <summary>
		/// The perk ID is placed into this pattern to build the translation key for the description
		/// text.
		/// </summary>
		public const string PERK_DESCR_FORMAT = "petbot_{0}_notification_descr";

		protected AbstractPerkNotification()
		{
		}
		
		public void  Show(string _perkID, string _effectID)
		{								
			UpdateTitle(_perkID);
			UpdateIcon(_perkID);
			UpdateDescription(_perkID);
			ShowCustom();
			GetSoundAction(_perkID, "petbot-intro").Execute();						
			DispatchEvent(new PerkNotificationShown(this));
			DispatchEvent(new QueuedNotificationShown(this));
		}

		private ValleRia.Actions.IAction GetSoundAction(string _perkID, string _soundName)
		{
			// The composite plays its actions in order: the perk's own sound first, then the named
			// sound.
			ValleRia.Actions.IAction action = new ValleRia.Actions.SequencialCompositeAction(new ValleRia.Actions.IAction[] {ZENLALIA.Flow.ActionFactory.CreatePlayPetbotSound(_perkID, false), ZENLALIA.Flow.ActionFactory.CreatePlaySound(_soundName, false)});
			return action;
		}

		private void UpdateTitle(string _perkID)
		{
			TitleLabel.text = PerkUtils.GetPetbotName(_perkID).ToUpper();
		}

		private void UpdateDescription(string _perkID)
		{			
			DescrLabel.text = TextManager.Translate(string.Format(PERK_DESCR_FORMAT, _perkID));						
		}

		protected virtual void ShowCustom()
		{
			//Nothing here. Extend if needed.
		}

		
		protected abstract void UpdateIcon(string _perkID);

		protected abstract string GetIconID(string _perkID);
		
		protected void OnAnimComplete()
		{
			Logger.Debug(this + " notification animation complete");
			DispatchEvent(new PerkNotificationRemoved(this));
			DispatchEvent(new QueuedNotificationRemoved(this));
		}
		
		public abstract NotificationType SupportedNotificationType {get;}		
	}

}
