/*
 * Runs an ad as one step of an action flow. Executing the step subscribes it to the ad publisher
 * and requests an ad at its placement. The step finishes at once when no ad will show, or later
 * when an ad event arrives; each finishing path unsubscribes it first.
 */
using ValleRia.Ads;
using ValleRia.Ads.Events;
using ValleRia.Application;
using ValleRia.Events;

namespace ZENLALIA
{
    public class ShowAdAction : ValleRia.Actions.AbstractAction, IEventReceiver
    {
        private string m_adPlacement;

        public ShowAdAction(string _adPlacement)
        {
            m_adPlacement = _adPlacement;
        }

	    ~ShowAdAction()
	    {
		    // Removes the listener when the object is finalized, as well as on each finishing
		    // path.
		    ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
	    }

        protected override void ExecuteNow()
        {
            // Subscribes before the display request, so any event the publisher raises during that
            // call reaches notify.
            ServicesByType.GetService<IAdPublisher>().AddListener(this);
            AdDisplayDetails result = ServicesByType.GetService<IAdPublisher>().DisplayAdAtPlacement(m_adPlacement, null);
            
            if (result.WillDisplay == false)
            {
                ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
                Finish();
            }

            // Otherwise the listener stays until a result, skip or stop event finishes the step.
        }

        public void notify(Event _event)
        {
            if (_event.type == "AdShowResult")
            {
                AdShowResult resultEvent = (AdShowResult) _event;
                // A failed result does not finish the step: the listener stays registered until a
                // later successful result, a skip or a stopped attempt arrives.
                if (resultEvent.Success)
                {
                    ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
                    Finish();
                }
            }
            else if(_event.type == "AdSkip")
            {
	            ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
	            Finish();
            }
			else if (_event.type == "AdShowAttemptStopped")
			{
				ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
				Finish();
			}
        }

		public override string ToString()
		{
			return string.Format("[ShowAdAction AdPlacement={0}]", m_adPlacement);
		}
    }
}
