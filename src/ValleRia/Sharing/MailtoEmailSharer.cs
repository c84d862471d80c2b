/*
 * Shares a message by building a mailto URL and opening it with Application.OpenURL, which hands
 * the sending to the device's mail handler. The dispatcher overload ignores its dispatcher, so no
 * share event is raised.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValleRia.Events;
using ValleRia.Utils;
using UnityEngine;

namespace ValleRia.Sharing
{
    public class MailtoEmailSharer : ISharer
    {
        public MailtoEmailSharer()
        {

        }
        
        #region ISharer interface
        
        public void Share (Message _message, IEventDispatcher _eventDispatcher)
        {
            Share( _message );
        }

        public void Share (Message _message)
        {
            var mailtoUrlBuilder = new StringBuilder("mailto:");
            // The recipient is escaped as URI data, so reserved characters in the address cannot
            // end the path or start the query early.
            mailtoUrlBuilder.Append(Uri.EscapeDataString(_message["to"]));
            mailtoUrlBuilder.Append("?");
            // The cc, bcc, subject and body fields follow the '?' as one query string.
            mailtoUrlBuilder.Append(new Dictionary<string, string>(){
            	{ "cc", _message["cc"] },
                { "bcc", _message["bcc"] },
                { "subject", _message["subject"] },
                { "body", _message["body"] }
            }.ToQueryString());
            
            UnityEngine.Application.OpenURL(mailtoUrlBuilder.ToString());
        }
        
        #endregion
    }
}
