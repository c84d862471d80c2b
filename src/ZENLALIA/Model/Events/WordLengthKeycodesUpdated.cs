/*
 * Carries an int array of key codes together with one separate int code. The array is shared by
 * reference, so changes the sender makes after dispatch remain visible.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class WordLengthKeycodesUpdated : Event
    {
        public const string EVENT_ID = "WordLengthKeycodesUpdated";

        private int[] m_newCodes;
        private int m_code;

        public WordLengthKeycodesUpdated(int[] _newCodes, int _code)
            : base ("WordLengthKeycodesUpdated")
        {
            m_newCodes = _newCodes;
            m_code = _code;
        }
    
        public int[] NewCodes { get { return m_newCodes; } }
        public int Code {  get { return m_code; } }
    }
}
