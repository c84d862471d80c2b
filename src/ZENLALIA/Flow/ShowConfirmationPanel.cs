/*
 * Builds a confirmation panel through GenericPanel from a message and OK and cancel button texts.
 * Any reaction to the buttons belongs in the optional callback.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
    public class ShowConfirmationPanel : AbstractAction
    {
        private string m_message;
        private string m_okBtnText;
        private string m_cancelBtnText;
        private GameObject m_gameObj;
        private string m_context;
        private GenericPanel.callbackDel m_callback;

        /// <summary>
        /// Full constructor. The shorter overloads below fill a missing context with an empty
        /// string and a missing callback or target object with null.
        /// </summary>
        public ShowConfirmationPanel(string _message, string _okText, string _cancelText, string _context, GenericPanel.callbackDel _callback, GameObject _gameObj)
        {
            m_message = _message;
            m_okBtnText = _okText;
            m_cancelBtnText = _cancelText;
            m_context = _context;
            m_gameObj = _gameObj;
            m_callback = _callback;
        }

        public ShowConfirmationPanel(string _message, string _okText, string _cancelText, GameObject _gameObj) : this(_message, _okText, _cancelText, string.Empty, null, _gameObj) { }
        public ShowConfirmationPanel(string _message, string _okText, string _cancelText, string _context, GenericPanel.callbackDel _callback) : this(_message, _okText, _cancelText, _context, _callback, null) { }
        public ShowConfirmationPanel(string _message, string _okText, string _cancelText, GenericPanel.callbackDel _callback) : this(_message, _okText, _cancelText, string.Empty, _callback, null) { }
        public ShowConfirmationPanel(string _message, string _okText, string _cancelText) : this(_message, _okText, _cancelText, string.Empty, null, null) { }

        protected override void ExecuteNow()
        {
            // All six stored values are passed as they are, so a null callback or object reaches
            // GenericPanel unchanged.
            GenericPanel.CreateConfirmationPanel(m_message, m_okBtnText, m_cancelBtnText, m_context, m_callback, m_gameObj);
            // Finish follows creation directly, so actions queued after this one run while the
            // panel is still open.
            Finish();
        }
    }
}
