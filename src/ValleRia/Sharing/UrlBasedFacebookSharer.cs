/*
 * Shares a message by opening the Facebook feed dialog URL with Application.OpenURL. The app id
 * and the message's name, caption, description and picture fields go in as query parameters. The
 * overload that takes a dispatcher ignores it, so no share event is raised.
 */
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Utils;
using UnityEngine;

namespace ValleRia.Sharing
{
    public class UrlBasedFacebookSharer : ISharer
    {
        private string m_appId;

        public UrlBasedFacebookSharer(string _appId)
        {
            m_appId = _appId;
        }

        #region ISharer interface
        
        public void Share (Message _message, IEventDispatcher _dispatcher)
        {
            Share( _message );
        }
        
        public void Share (Message _message)
        {
            const string fbShareUrl = "https://www.facebook.com/dialog/feed?";
            var fbShareParams = new Dictionary<string, string>()
            {
                { "app_id", m_appId},
                { "name",   _message["link_name"] },
                { "caption",_message["link_caption"] },
                { "description", _message["description"] },
                { "picture", _message["picture"] },
            };
            
            // Only the first link is used, because the loop sets link and breaks at once. A
            // message with no links leaves out the link parameter instead of throwing.
            foreach ( var url in _message.Links )
            {
                fbShareParams["link"] = url.AbsoluteUri;
                break;
            }
            
            UnityEngine.Application.OpenURL(fbShareUrl + fbShareParams.ToQueryString());
        }
        
        #endregion
    }
}
