/*
 * Creates a one-button notification panel through GenericPanel with a message, a button text, an
 * optional callback and an optional target object. It then finishes at once, so any response to
 * the button belongs in the callback.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowNotificationPanel : AbstractAction
    {
        private string m_message; 
        private string m_okBtnText;
        private GameObject m_gameObj;
        private GenericPanel.callbackDel m_callback;

        public ShowNotificationPanel(string _message, string _btnText, GenericPanel.callbackDel _callback, GameObject _gameObj)
        {
            m_message = _message;
            m_okBtnText = _btnText;
            m_gameObj = _gameObj;
            m_callback = _callback;
        }

        /// <summary>
        /// These overloads fill the omitted callback or target object with null.
        /// </summary>
        public ShowNotificationPanel(string _message, string _btnText, GameObject _gameObj) : this(_message, _btnText, null, _gameObj) { }
        public ShowNotificationPanel(string _message, string _btnText, GenericPanel.callbackDel _callback) : this(_message, _btnText, _callback, null) { }
        public ShowNotificationPanel(string _message, string _btnText) : this(_message, _btnText, null, null) { }

        protected override void ExecuteNow()
        {
            GenericPanel.CreateNotificationPanel(m_message, m_okBtnText, m_callback, m_gameObj);
            Finish();
        }
    }
}
