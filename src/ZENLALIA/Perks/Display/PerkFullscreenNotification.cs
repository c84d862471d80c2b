/*
 * Full-screen perk notification with its own timed animation. Show triggers ScheduleHide, which
 * records the laid-out positions and then sets a start pose: icon frame enlarged five times,
 * background invisible, labels off-screen. It then reads timings and eases from Vars and starts
 * the animation. The frame shrinks to normal size while the background darkens, and the labels
 * slide back partway through. After a stay the whole object fades out, and OnAnimComplete raises
 * the removed events.
 */
using ValleRia.Logging;
using System;

namespace ZENLALIA.Perks.Display
{
    public class PerkFullscreenNotification : AbstractPerkNotification
    {
        /// <summary>
        /// GetBgSprites takes this many children, counted from the start of the transform's child
        /// list, as background sprites.
        /// </summary>
        private const int BG_SPRITES_COUNT = 4;

        /// <summary>
        /// Receives the large eyes sprite name in UpdateIcon, e.g. eyes-p1_large.
        /// </summary>
        public UISprite m_eyes;
        
        private UnityEngine.Vector3 m_outTitlePos;
        private UnityEngine.Vector3 m_outDescrPos;
        
        
        /// <summary>
        /// These field defaults are replaced from Vars in CalculateTimes before any animation
        /// starts.
        /// </summary>
        private Interpolation.type m_scale_ease = Interpolation.type.QuadOut; //Ease for the initial scale-down animation
        private UISprite[] m_bgSprites;
        private UnityEngine.GameObject m_frame;
        private Interpolation.type m_bg_fade_ease = Interpolation.type.QuadOut; //Ease for the background oscurecing
        /// <summary>
        /// Laid-out label positions, captured before the labels are moved off-screen and later used
        /// as the slide targets.
        /// </summary>
        private UnityEngine.Vector3 m_descrInitialPos;
        private UnityEngine.Vector3 m_titleInitialPos;
        
        private Interpolation.type m_move_ease = Interpolation.type.QuadOut; //Ease for the labels sliding
        private Interpolation.type m_fade_ease = Interpolation.type.QuadOut; //Ease for the background and label fading when the "show" animation is complete
        
        private float m_scaleDownTime;
        private float m_labelsStartTime;
        private float m_labelsTime;
        private float m_labelsSlideTime; //how long it will take for the labels to slide in
        private float m_stayTime; //how long the notification will stay on screen without fading
        private float m_fadeOutTime; //how long it will take for the notification to fade out
        
        
        public PerkFullscreenNotification()
        {
        }       
        
        protected override void ShowCustom()
        {
        	ScheduleHide();
        }
              
        protected override string GetIconID(string _perkID)
        {            
            return _perkID + "_large"; ;
        }
        
        private string GetEyesSpriteName(string _perkID)
        {
        	return string.Format("eyes-{0}_large", _perkID);
        }
        
        public override NotificationType SupportedNotificationType
        {
            get { return NotificationType.FullScreen; }
        }

        protected override void UpdateIcon(string _perkID)
        {
            // The atlas is loaded first so the sprite name resolves in the perk's own large atlas.
            // For example, perk p1 loads Prefabs/DummyAtlases/Petbots/large/p1_large and uses
            // sprite p1_large.
            SetupIconAtlas(_perkID);
            m_icon.spriteName = GetIconID(_perkID);            
            m_eyes.spriteName = GetEyesSpriteName(_perkID);
        }

        private void SetupIconAtlas(string _perkID)
        {            
            SceneUtils.LoadAtlas(m_icon, "Prefabs/DummyAtlases/Petbots/large/" + _perkID + "_large", "Petbots/large/");
        }
        
        private void ScheduleHide()
        {
            // Order matters here. Label positions must be stored before PrepareForAnimation moves
            // the labels, and the eases must be read before StartAnimate uses them.
            StoreInitialState();
            // Start pose: the frame is at five times its size and the background is fully
            // transparent, ready to shrink and darken.
            PrepareForAnimation(5.0f, 0.0f);            
            CalculateTimes();
            StartAnimate();            
        }
        
        private void StartAnimate()
        {
        	ScaleFrameToNormal();
        	// The background fade runs over the same duration as the frame shrink and ends at 0.8
        	// alpha.
        	FadeBgTo(m_bgSprites, 0.8f, m_scaleDownTime);
        	ScheduleLabelsSlide();
        }
        
        private void ScaleFrameToNormal()
        {
        	Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(m_scaleDownTime, 1), m_scale_ease), m_frame.gameObject);
        }
        
        private void FadeBgTo(UISprite[] _bgSprites, float _alpha, float _time)
        {
            for (int i = 0; i < _bgSprites.Length; i++)
            {
                Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(_time, _alpha), m_bg_fade_ease), _bgSprites[i].gameObject);
            }            
        }
        
        //schedule the labels to slide in while the icon frame is shrunk
        private void ScheduleLabelsSlide()
        {
        	// The callback runs after m_labelsStartTime. For example, a 0.5 scale time with a 0.6
        	// start point starts the slide at 0.3, while the frame is still shrinking.
        	Anims.PerformAfterDelay(new Anims.Callback(delegate
            {                
				SlideLabelsIn(m_labelsTime);
				// The stay delay counts from the start of the slide, so it includes the slide
				// time. With a slide of 0.4 and a stay of 2.0, fading begins 2.4 after the slide
				// starts.
				OnShown(m_labelsTime + m_stayTime,  m_fadeOutTime);
                }), this.gameObject, m_labelsStartTime);
        }
        
        private void SlideLabelsIn(float _time)
        {
            Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, m_descrInitialPos), m_move_ease), m_descrLabel.gameObject);        	        
            Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, m_titleInitialPos), m_move_ease), m_titleLabel.gameObject);
        }
        
        private void OnShown(float _stayTime, float _fadeOutTime)
        {            
            // The sequence fades the whole notification to zero and then calls OnAnimComplete to
            // raise the removed events.
            Anims.Perform(new Anims.Action[]
            {
                    new Anims.Delay(_stayTime),
                    new Anims.FadeTo(_fadeOutTime, 0),
                    new Anims.Callback(OnAnimComplete)
            }, this).Unregistred();                                    
        }

        private void StoreInitialState()
        {                                                                          
            UnityEngine.Vector3 bgSize = this.transform.FindChild("notification_bg").GetComponent<UISprite>().CalculateBounds().size;
            UnityEngine.Vector3 titleHeightMargin = UnityEngine.Vector3.up *  bgSize.y;
            // The title starts above the top edge, at half the screen height plus half the
            // background height. For example, 768 and 200 give y = 384 + 100 = 484, and the
            // description mirrors it at -484.
            m_outTitlePos = UnityEngine.Vector3.up * (ResolutionHelper.currentScreenHeight / 2f + titleHeightMargin.y / 2);
            m_outDescrPos = new UnityEngine.Vector3(m_outTitlePos.x, -m_outTitlePos.y, m_outTitlePos.z);
            // The frame is the icon's parent, so scaling it scales the icon and everything else
            // under that parent.
            m_frame = m_icon.transform.parent.gameObject;                        
            m_descrInitialPos = m_descrLabel.transform.localPosition;
            m_titleInitialPos = m_titleLabel.transform.localPosition;
            m_bgSprites = GetBgSprites();            
        }

        private void PrepareForAnimation(float _iconScale, float _bgAlpha)
        {
        	SetIconFrameScale(m_frame, UnityEngine.Vector3.one * _iconScale);        	        	
			SetBgAlpha(m_bgSprites, _bgAlpha);
			SetLabelPosition(m_titleLabel, m_outTitlePos);
            SetLabelPosition(m_descrLabel, m_outDescrPos);            
		}
        
    
        private void CalculateTimes()
        {
        	// Enum.Parse throws if a Vars string is not an Interpolation.type name.
        	m_scale_ease = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("perk_full_icon_scale_ease"));        	
        	m_bg_fade_ease = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("perk_full_bg_fade_ease"));        	
        	m_move_ease = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("perk_full_labels_move_ease"));        	
        	m_fade_ease = (Interpolation.type)System.Enum.Parse(typeof(Interpolation.type),Vars.i.GetString("perk_full_fade_ease"));        	
        	m_scaleDownTime = Vars.i.GetFloat("perk_full_icon_scale_time");
        	m_labelsStartTime = m_scaleDownTime * Vars.i.GetFloat("perk_full_labels_start_point");
        	m_labelsTime = Vars.i.GetFloat("perk_full_labels_slide_time");
        	m_stayTime = Vars.i.GetFloat("perk_full_stay_time");
        	m_fadeOutTime = Vars.i.GetFloat("perk_full_fade_out_time");        	        	
        }
        
        private UISprite[] GetBgSprites()
        {
        	UISprite[] sprites = new UISprite[BG_SPRITES_COUNT];
        	for (int i = 0; i < BG_SPRITES_COUNT; i++)
        	{        		
        		// Relies on the first four children in hierarchy order being the background
        		// sprites.
        		sprites[i] = this.transform.GetChild(i).GetComponent<UISprite>();
        	}
        	return sprites;        	
        }

        private void SetIconFrameScale(UnityEngine.GameObject _frame, UnityEngine.Vector3 _scale)
        {
        	_frame.transform.localScale = _scale;
        }
        
        private void SetBgAlpha(UISprite[] _bgSprites, float _alpha)
        {
        	for (int i = 0; i < _bgSprites.Length; i++)
        	{
        		_bgSprites[i].alpha = _alpha;
        	}
        }
        
        private void SetLabelPosition(UILabel _label, UnityEngine.Vector3 _position)
        {
        	_label.transform.localPosition = _position;
        }
                        
    }
}
