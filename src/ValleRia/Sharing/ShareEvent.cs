/*
 * Event with EVENT_ID as its base identifier that carries a shared Message and the ShareResult of
 * sharing it; Success is true only for ShareResult.Success, so Failure and CancelledByUser both
 * read false.
 */
using ValleRia.Events;
using ValleRia.Sharing;

namespace ValleRia.Sharing {
    public class ShareEvent : Event {
        public const string EVENT_ID = "ShareEvent";
        public enum ShareResult { Success, Failure, CancelledByUser };

        private Message m_message;
        private ShareResult m_result;

        public ShareEvent(Message _message, ShareResult _result) : base(EVENT_ID) {
            m_message = _message;
            m_result = _result;
        }

        #region Properties
        public Message Message { get { return m_message; } }
        public ShareResult Result { get { return m_result; } }
        public bool Success { get { return Result == ShareResult.Success; } }
        #endregion
    }
}
