/*
 * Shows a tokens info panel in one of two forms, chosen by the constructor used. With a cancel
 * text it becomes a confirmation panel, and without one it becomes a notification panel.
 * ExecuteNow calls the matching GenericPanel overload and finishes straight away.
 */
using ValleRia.Actions;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowTokenInfoPanel : AbstractAction
	{
		private string m_message;
		private string m_tokenText;
        private string m_okBtnText;
		private string m_cancelBtnText;
		private GenericPanel.type m_type;
		private GameObject m_gameObj;
		private GenericPanel.callbackDel m_callback;

        public ShowTokenInfoPanel(string _message, string _tokenText, string _okText, string _cancelText, GenericPanel.callbackDel _callback, GameObject _gameObj = null)
		{
			m_message = _message;
			m_tokenText = _tokenText;
            m_okBtnText = _okText;
			m_cancelBtnText = _cancelText;
			m_type = GenericPanel.type.Confirmation;
			m_gameObj = _gameObj;
			m_callback = _callback;
		}

        public ShowTokenInfoPanel(string _message, string _tokenText, string _okText, GenericPanel.callbackDel _callback, GameObject _gameObj = null)
		{
			m_message = _message;
			m_tokenText = _tokenText;
			m_okBtnText = _okText;
			// The cancel text is cleared because the notification form is created without a cancel
			// button argument.
			m_cancelBtnText = null;
			m_type = GenericPanel.type.Notification;
			m_gameObj = _gameObj;
			m_callback = _callback;
		}

		protected override void ExecuteNow()
		{
			// The stored type, not the cancel text, picks the overload.
			if (m_type == GenericPanel.type.Notification)
			{
				GenericPanel.CreateTokensInfoPanel(m_message, m_tokenText, m_okBtnText, m_callback, m_gameObj);
			}
			else
			{
				GenericPanel.CreateTokensInfoPanel(m_message, m_tokenText, m_okBtnText, m_cancelBtnText, m_callback, m_gameObj);
			}
			Finish();
		}
	}
}
