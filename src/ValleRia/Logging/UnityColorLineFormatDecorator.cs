using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Wraps another formatter. The inner formatter builds the line first, and the result is then
    /// enclosed in Unity rich-text tags chosen by level, so console lines look different by
    /// severity. Emergency, Alert, Critical, Error and Notice get bold plus a color tag, Warning
    /// gets only bold, and Debug gets only a color tag.
    /// </summary>
    public class UnityColorLineFormatDecorator : IFormatter
    {
        private IFormatter m_decoratedFormatter;


        public UnityColorLineFormatDecorator (IFormatter _decoratedFormatter)
        {
            m_decoratedFormatter = _decoratedFormatter;
        }

        public string Format (LogLevel _level, string _message, IDictionary<string, object> _context)
        {
            return Wrap (m_decoratedFormatter.Format (_level, _message, _context), _level);
        }

        private string Wrap (string _message, LogLevel _level)
        {
            switch (_level)
            {
                case LogLevel.Emergency:
                    return "<b><color=#ff0000ff>" + _message + "</color></b>";
                case LogLevel.Alert:
                    return "<b><color=#900000ff>" + _message + "</color></b>";
                case LogLevel.Critical:
                    return "<b><color=#990000ff>" + _message + "</color></b>";
                case LogLevel.Error:
                    return "<b><color=#ee0000ff>" + _message + "</color></b>";
                case LogLevel.Notice:
                    return "<b><color=#bb6c00ff>" + _message + "</color></b>";
                case LogLevel.Warning:
                    return "<b>" + _message + "</b>";
                case LogLevel.Debug:
                    return "<color=#0260dfff>" + _message + "</color>";
                // Info and any other level fall through here and are returned without tags, so no
                // level causes an exception.
                default:
                    return _message;
            }
        }
    }
}
