/*
 * Event under EVENT_ID reporting a social action's outcome as Success, Fail or Cancel, with an
 * optional message that defaults to empty. Each flag compares the stored type, so for these three
 * values exactly one flag is true.
 */
using System;
using ValleRia.Events;
using ValleRia.Sharing;

namespace ValleRia.Social {
    public class SocialActionResult : Event {
        public const string EVENT_ID = "SocialActionResult";
        public enum ResultType { Success, Fail, Cancel };

        private string m_message;
        private ResultType m_type;

        public SocialActionResult(ResultType _type, string _message = "") : base(EVENT_ID) {
            m_message = _message;
            m_type = _type;
        }

        #region Properties
        public string Message { get { return m_message; } }
        public bool Success { get { return m_type == ResultType.Success; } }
        public bool Failure { get { return m_type == ResultType.Fail; } }
        public bool Cancelled { get { return m_type == ResultType.Cancel; } }
        public ResultType Type { get { return m_type; } }
        #endregion
    }
}
