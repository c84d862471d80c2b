/*
 * Header-style perk notification. It sets the small icon and eyes sprites, e.g. p1_small and
 * eyes-p1_small. It then hands its transform to HeaderNotificationUtils together with
 * OnAnimComplete, so the removed events fire when that helper finishes.
 */
using ValleRia.Logging;

namespace ZENLALIA.Perks.Display
{
    public class PerkHeaderNotification : AbstractPerkNotification
    {
        public UISprite m_eyes;
        
        public PerkHeaderNotification()
        {
        }
        
        protected override void ShowCustom()
        {
            HeaderNotificationUtils.ShowNotification(base.gameObject.transform, OnAnimComplete);
        }
                
        protected override string GetIconID(string _perkID)
        {            
            return _perkID +  "_small"; ;
        }
        
        private string GetEyesSpriteName(string _perkID)
        {
        	return string.Format("eyes-{0}_small", _perkID);
        }
        
        public override NotificationType SupportedNotificationType
        {
            get { return NotificationType.Header; }
        }
        

        protected override void UpdateIcon(string _perkID)
        {
	        // Unlike the full-screen variant, no atlas is loaded here, so the sprite names must
	        // already exist in the atlas set on m_icon.
	        m_icon.spriteName = GetIconID(_perkID);            
	        m_eyes.spriteName = GetEyesSpriteName(_perkID);
        }
    }
}
